/*
 * Singleton that exposes the music, effect and voice controllers and sets up CRI Atom. LoadHeader
 * starts two independent coroutines: one chooses the ACF file for the CriAtom component, the other
 * passes the decryption key and authentication file to CriWare. Each looks first for a downloaded
 * copy under persistentDataPath, stored under a StringUtil.HashCode name, and otherwise probes the
 * bundled copy in streaming assets through WWW, changing nothing if that request fails. It also
 * wraps CriAtomEx game variables, named after SoundConst.GameVariable members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Assets.Common.Scripts.Util;
using UnityEngine;

/// <summary>
/// Craサウンドの管理クラス
/// </summary>
public class SoundController : Singleton<SoundController>
{
    //BGM制御クラス
    [SerializeField]
    public MusicController Music;

    //効果音制御クラス
    [SerializeField]
    public EffectController Effect;

    //ボイス制御クラス
    [SerializeField]
    public VoiceController Voice;

    /// <summary>
    /// Component whose acfFile SetAcfFile assigns.
    /// </summary>
    [SerializeField]
    public CriAtom CriAtom;

    /// <summary>
    /// Read only for its decrypterConfig flags, which SetAuthFile passes on with the key.
    /// </summary>
    [SerializeField]
    public CriWareInitializer CriWareInitializer;

    /// <summary>
    /// 音初期化時に呼んでもらう必要があります
    /// </summary>
    public void LoadHeader(string soundAuthKey)
    {
        var acfDownloadPath = PathUtil.Combine(new string[]{
        Application.persistentDataPath,
        "sound",
        "me",
        StringUtil.HashCode("ZenrilinCriAtomCraft.acf")
        });
        // The two coroutines run side by side, so either may finish first.
        StartCoroutine(SetAcfFile(acfDownloadPath));

        var authDownloadPath = PathUtil.Combine(new string[]{
        Application.persistentDataPath,
        "sound",
        StringUtil.HashCode("authenticationFile")
        });
        StartCoroutine(SetAuthFile(authDownloadPath, soundAuthKey));
    }

    private IEnumerator SetAcfFile(string downloadAcfFile)
    {
        if (File.Exists(downloadAcfFile))
        {
            // The downloaded file is used through its absolute path.
            CriAtom.acfFile = downloadAcfFile;
        }
        else
        {
            string acfFile;
            string defaultAcfFile;
            // On Android acfFile stays relative to streaming assets and only the probe path gets
            // the streamingAssetsPath prefix; elsewhere both are the same absolute path.
            if (Application.platform == RuntimePlatform.Android)
            {
                acfFile = PathUtil.Combine(new string[] { "sound", "me", "ZenrilinCriAtomCraft.acf" });
                defaultAcfFile = Path.Combine(Application.streamingAssetsPath, acfFile);
            }
            else
            {
                acfFile = PathUtil.Combine(new string[] { Application.streamingAssetsPath, "sound", "me", "ZenrilinCriAtomCraft.acf" });
                defaultAcfFile = acfFile;
            }
            // WWW is used because the probe path may be a URL that File.Exists cannot check.
            WWW www = new WWW(defaultAcfFile);
            while (!www.isDone)
            {
                yield return www;
            }
            // On a failed request acfFile keeps whatever value the component already had.
            if (string.IsNullOrEmpty(www.error))
            {
                CriAtom.acfFile = acfFile;
            }
        }
    }

    private IEnumerator SetAuthFile(string downloadAuthFile, string soundAuthKey)
    {
        if (File.Exists(downloadAuthFile))
        {
            // The key is applied to whichever of Atom and Mana decryption the initializer has
            // enabled.
            var atomDec = CriWareInitializer.decrypterConfig.enableAtomDecryption;
            var manaDec = CriWareInitializer.decrypterConfig.enableManaDecryption;

            SetDecrypter(soundAuthKey, downloadAuthFile, atomDec, manaDec);
        }
        else
        {
            // Unlike the ACF, this bundled file is read from sound/me while the downloaded one
            // sits directly under sound.
            var authFile = PathUtil.Combine(new[] { Application.streamingAssetsPath, "sound", "me", "authenticationFile" });
            var defaultAuthFile = authFile;
            if (Application.platform == RuntimePlatform.Android)
            {
                authFile = PathUtil.Combine(new string[] { "sound", "me", "authenticationFile" });
                defaultAuthFile = Path.Combine(Application.streamingAssetsPath, authFile);
            }
            WWW www = new WWW(defaultAuthFile);
            while (!www.isDone)
            {
                yield return www;
            }
            // If the bundled file cannot be fetched, no decryption key is set.
            if (string.IsNullOrEmpty(www.error))
            {
                var atomDec = CriWareInitializer.decrypterConfig.enableAtomDecryption;
                var manaDec = CriWareInitializer.decrypterConfig.enableManaDecryption;

                SetDecrypter(soundAuthKey, authFile, atomDec, manaDec);
            }
        }
    }


    void SetDecrypter(string key, string filePath, bool enableAtomDecryption, bool enableManaDecryption)
    {
        Debug.LogLannorix("SetDecrypter:" + filePath + ", " + enableAtomDecryption + ", " + enableManaDecryption);
        // An empty key becomes 0; other text must be a decimal number within UInt64, or
        // Convert.ToUInt64 throws, and a null key throws on Length.
        var passwordConvert = key.Length > 0 ? Convert.ToUInt64(key) : 0;
        CriWare.criWareUnity_SetDecryptionKey(passwordConvert, filePath, enableAtomDecryption, enableManaDecryption);
    }

    /// <summary>
    /// ゲーム変数を初期化します.
    /// </summary>
    public void InitializeGameVariable()
    {
        // Sets every member of the enum to 0.
        var variableList = EnumEx.GetItemList<SoundConst.GameVariable>();
        foreach (var x in variableList)
        {
            SetGameVariable(x, 0);
        }
    }

    /// <summary>
    /// ゲーム変数を返します.
    /// </summary>
    /// <param name="variable"></param>
    /// <returns></returns>
    public float GetGameVariable(SoundConst.GameVariable variable)
    {
        // The CRI game variable name is the enum member's name.
        return CriAtomEx.GetGameVariable(variable.ToString());
    }

    /// <summary>
    /// ゲーム変数に値をセットします.
    /// </summary>
    /// <param name="variable"></param>
    /// <param name="value"></param>
    public void SetGameVariable(SoundConst.GameVariable variable, float value)
    {
        CriAtomEx.SetGameVariable(variable.ToString(), value);
    }
}
