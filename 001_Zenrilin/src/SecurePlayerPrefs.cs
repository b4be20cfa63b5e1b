using System;
using Assets.Common.Scripts.Core;
using UnityEngine;

/// <summary>
/// Keeps values in PlayerPrefs encrypted. Each SecurityLock member names the PlayerPrefs key and
/// the password of its value through its EnumValue data.
/// </summary>
public class SecurePlayerPrefs
{
    private readonly IEncryption encryption = new DESEncryption();

    public SecurePlayerPrefs()
    {
    }

    /// <summary>
    /// Opened for a signed-in user. The values stay under the same keys, because UserSetting
    /// reads them back at start, before any user id is known.
    /// </summary>
    public SecurePlayerPrefs(int userId) : this()
    {
    }

    /// <summary>
    /// An empty string when nothing is stored or the value cannot be decrypted.
    /// </summary>
    public string GetString(ZenrilinCode.SecurityLock securityLock)
    {
        string plainText;
        encryption.TryDecrypt(PlayerPrefs.GetString(Key(securityLock)), Password(securityLock), out plainText);
        return plainText;
    }

    /// <summary>
    /// Throws FormatException when nothing is stored.
    /// </summary>
    public int GetInt(ZenrilinCode.SecurityLock securityLock)
    {
        return int.Parse(GetString(securityLock));
    }

    public void SetValue(ZenrilinCode.SecurityLock securityLock, string value)
    {
        PlayerPrefs.SetString(Key(securityLock), encryption.Encrypt(value, Password(securityLock)));
    }

    public void SetValue(ZenrilinCode.SecurityLock securityLock, int value)
    {
        SetValue(securityLock, value.ToString());
    }

    private static string Key(ZenrilinCode.SecurityLock securityLock)
    {
        return securityLock.GetValue<string>(ZenrilinCode.SecurityLock_Key);
    }

    private static string Password(ZenrilinCode.SecurityLock securityLock)
    {
        return securityLock.GetValue<string>(ZenrilinCode.SecurityLock_PassWord);
    }
}
