/*
 * Holds the client's identity and connection settings and builds the Authorization header value
 * from them. Initialize() opens a SecurePlayerPrefs store and restores UUID and GameId from it. It
 * then fills device type, version, domains and OS version from the platform and ProjSettings. The
 * header getter only concatenates current property values, so it reflects whatever has been
 * assigned by the time it is read.
 */
using System;
using UnityEngine;

public class UserSetting
{
    public const string HeaderTypeKey = "Content-Type";
    public const string HeaderTypeValue = "application/json";
    public const string HeaderAuthenticationKey = "Authorization";
    private const string Separator = "/";

    // 認証キー.
    public string AuthorizationKey { get; set; }
    // バージョン
    public string Version { get; set; }
    // UUID
    public string UUID { get; set; }
    // ユーザID
    public int UserId { get; set; }
    // デバイスタイプ
    public int DeviceType { get; set; }
    // ドメイン
    public string DomainAuthentication { get; set; }
    // セキュアサーバードメイン
    public string DomainSecure { get; set; }
    // シークレットキー
    public string SecretKey { get; set; }
    // セッショントークン
    public string SessionToken { get; set; }
    // OSバージョン
    public String OsVersion { get; set; }
    // 有効期限
    public DateTime Expires { get; set; }
    // 暗号化レベル
    public int ProtectMode { get; set; }
    // JSONを使うかどうか
    public bool UseJson { get; set; }
    // 暗号化したゲームID
    public int GameId { get; set; }
    // 暗号化クラス
    public SecurePlayerPrefs SecurePlayerPrefs { get; set; }
    // デバイス名
    public string DeviceName { get { return SystemInfo.deviceModel; } }

    public void Initialize()
    {
        // A zero UserId uses the parameterless store; any other id opens a store constructed with
        // that id.
        if (UserId == 0)
        {
            SecurePlayerPrefs = new SecurePlayerPrefs();
        }
        else
        {
            SecurePlayerPrefs = new SecurePlayerPrefs(UserId);
        }
        // If a read throws, the exception is only logged and initialization goes on. GameId is
        // skipped when the UUID read fails, and both keep their previous values.
        try
        {
            UUID = SecurePlayerPrefs.GetString(ZenrilinCode.SecurityLock.UUID);
            GameId = SecurePlayerPrefs.GetInt(ZenrilinCode.SecurityLock.GameID);
        }
        catch (Exception)
        {
            Debug.Log("Init User");
        }
        DeviceType = GetDeviceType();
        AuthorizationKey = Singleton<SystemManager>.Instance.ProjSettings.GetAuthorizationKey();
        Version = Singleton<SystemManager>.Instance.ProjSettings.GetApplicationVersion();
        DomainAuthentication = Singleton<SystemManager>.Instance.ProjSettings.GetDomainAuthentication();
        DomainSecure = Singleton<SystemManager>.Instance.ProjSettings.GetDomain();
        OsVersion = SystemInfo.operatingSystem;
    }

    /// <summary>
    /// Only replaces the store; UserId, UUID, GameId and all other properties stay unchanged.
    /// </summary>
    public void Initialize(int userId)
    {
        // The store is opened for the userId argument.
        SecurePlayerPrefs = new SecurePlayerPrefs(userId);
    }

    public string HeaderAuthenticationValue
    {
        get
        {
            // Example: key k, UserId 5, GameId 7, Version 1.0, null SessionToken, ProtectMode 0
            // and DeviceType 1 give k/5/7/1.0//0/1. A null string concatenates as empty, leaving
            // an empty segment.
            return AuthorizationKey + Separator + UserId + Separator + GameId + Separator + Version + Separator + SessionToken + Separator + ProtectMode + Separator + DeviceType;
        }
    }

    public int GetDeviceType()
    {
        // Only IPhonePlayer maps to 1; every other platform, the editor included, returns 2.
        switch (Application.platform) {
            case RuntimePlatform.IPhonePlayer:
                return 1;
            default:
                return 2;
        }
    }
}
