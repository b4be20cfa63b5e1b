/*
 * Loads CRI Atom cue sheets (an ACB, plus an AWB for streaming sounds) and plays or stops their
 * cues through one shared CriAtomSource. LoadCriAtom looks for the files, first as a downloaded
 * copy under persistentDataPath and then in streaming assets. It then adds the cue sheet to
 * CriAtom and appends the sound to RegistList. Play and Stop act only on sounds that RegistryCheck
 * finds in RegistList by registry name and whose ACB CriAtom still holds; for any other sound they
 * return 0. Volume is kept in PlayerPrefs under VolumeKey, which subclasses set before calling
 * base Initialize. Start runs Initialize, which applies the stored volume and unloads every
 * registered cue sheet.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;
using UnityEngine;
using Assets.Common.Scripts.Util;

/// <summary>
/// CRIAtomの制御を行うクラス
/// </summary>
public abstract class AbstractCriSoundController : MonoBehaviour
{
    // URLを含む文言
    private const string URL_CONTAIN = "://";

    /// <summary>
    /// Shared by every sound of this controller: Play switches its cueSheet before each cue, and
    /// volume, Pause and StopAll affect whatever it is playing.
    /// </summary>
    [SerializeField]
    protected CriAtomSource CriAtomSource;
    // 登録リスト
    [HideInInspector]
    protected List<CriSound> RegistList = new List<CriSound>();
    // 音量のキー情報
    [HideInInspector]
    protected string VolumeKey = "SoundVolume";

    /// <summary>
    /// 初期化処理です.
    /// </summary>
    public virtual void Initialize()
    {
        // Writes the stored value back (1 when none exists), so the key exists afterwards and the
        // source starts at the saved level.
        SetVolume(GetVolume());
        UnloadRegistList();
    }

    /// <summary>
    /// 初期化処理です.
    /// </summary>
    void Start()
    {
        Initialize();
    }

    /// <summary>
    /// 音量を設定します
    /// </summary>
    /// <param name="volume"></param>
    public void SetVolume(float volume)
    {
        // Stored as given, with no clamping; the fades in MusicController change only the source
        // volume, not this saved value.
        PlayerPrefs.SetFloat(VolumeKey, volume);
        CriAtomSource.volume = volume;
    }

    /// <summary>
    /// 音量を返します
    /// </summary>
    public float GetVolume()
    {
        return PlayerPrefs.HasKey(VolumeKey) ? PlayerPrefs.GetFloat(VolumeKey) : 1f;
    }

    /// <summary>
    /// 登録リストをアンロードします.
    /// </summary>
    protected void UnloadRegistList()
    {
        // 登録リストが保持しているサウンドも、この1回を最後に破棄する
        foreach (var x in RegistList)
        {
            // Uses the same registry name that LoadCriAtom passed to CriAtom.AddCueSheet.
            CriAtom.RemoveCueSheet(x.GetRegistryName());
        }
        // Cleared after the loop because removing items inside the foreach would throw.
        RegistList.Clear();
    }

    /// <summary>
    /// サウンドマネージャからサウンドを再生します.
    /// </summary>
    /// <param name="info">ACB情報</param>
    /// <param name="cueName">指定CueName</param>
    protected uint Play(ICriSound info, string cueName, bool canPlayBack = true)
    {
        if (RegistryCheck(info))
        {
            var sound = RegistList.First(x => x.GetRegistryName() == info.GetRegistryName());
            var sources = sound.GetPlayer();
            var status = sources.GetStatus();

            // 同時に再生を許可しない場合、CriAtomExPlayback.Status.Playing 時は再生しない
            if (!canPlayBack)
            {
                // Prep counts as busy too, so a cue requested moments ago and not yet audible is
                // not started a second time.
                if (status == CriAtomExPlayback.Status.Playing || status == CriAtomExPlayback.Status.Prep)
                {
                    return 0;
                }
            }
            Debug.LogLannorix("Play CRI Sound:[" + cueName + "]" + sound.GetCueSheetName() + ", " + sound.GetCueName() + ", " + sound.GetPlayer().GetStatus() + ", " + sound.GetCriAtomCueSheet().name);
            // 同名のACBであればそのまま再生する
            uint playerId;
            try
            {
                // The source plays cues by name from its current cue sheet, so the sheet must be
                // switched first.
                CriAtomSource.cueSheet = sound.GetCriAtomCueSheet().name;
                // Only the newest playback is kept; Stop and later status checks reach this one,
                // not earlier overlapping ones.
                sound.SetPlayer(CriAtomSource.Play(cueName));
                playerId = sound.GetPlayer().id;
            }
            catch (Exception e)
            {
                // Any exception in the switch-and-play steps ends in a return of 0.
                Debug.LogError("[Debug]再生しようとした音の整合性があっていませんでした.CueSheetName:" + sound.GetCueSheetName() + ", CueName:" + cueName + ", Message:" + e.Message + ", " + e.StackTrace);
                return 0;
            }
            return playerId;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// サウンドを一時停止/再開します
    /// </summary>
    public void Pause()
    {
        // Toggles: one call pauses everything on the source, the next resumes it.
        if (CriAtomSource.IsPaused())
        {
            CriAtomSource.Pause(false);
        }
        else
        {
            CriAtomSource.Pause(true);
        }
    }

    /// <summary>
    /// サウンドを停止します
    /// </summary>
    public void StopAll()
    {
        CriAtomSource.Stop();
    }

    /// <summary>
    /// サウンドマネージャからサウンドを停止します.
    /// </summary>
    /// <param name="info"></param>
    protected uint Stop(ICriSound info)
    {
        if (RegistryCheck(info))
        {
            var sound = RegistList.First(x => x.GetRegistryName() == info.GetRegistryName());
            // Removed means the playback is already gone, so Stop is only sent to one that still
            // exists.
            if (sound.GetPlayer().GetStatus() != CriAtomExPlayback.Status.Removed)
            {
                sound.GetPlayer().Stop();
            }
            return info.GetPlayer().id;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// サウンドプレイヤーに登録されているか調べます.
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    protected bool RegistryCheck(ICriSound info)
    {
        if (info == null) return false;
        if (RegistList.Any(x => x.GetRegistryName() == info.GetRegistryName()))
        {
            var sound = RegistList.First(x => x.GetRegistryName() == info.GetRegistryName());

            // True only when the entry has a cue sheet object and CriAtom still returns an ACB for
            // that sheet's name; an exception here yields false, so LoadCriAtom would treat the
            // sound as unloaded and load it again.
            try
            {
                //nullじゃなく、かつCRIのCueSheetsに含まれていればtrueを返す
                if (sound.GetCriAtomCueSheet() != null && CriAtom.GetAcb(sound.GetCriAtomCueSheet().name) != null)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // 実装の不整合によりRegistListには含まれているがCriAtomに破棄されてしまった場合にここに引っかかる
                // リストに含まれているもののドキュメント破棄などされて、音源がない場合
                Debug.Log("[Debug]リストに存在しましたが、ACBファイルの読み込みに失敗しました. Message:" + e.Message + ", " + e.StackTrace);
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// サウンドの読み込み処理です
    /// </summary>
    public IEnumerator LoadCriAtom(CriSound target, Action afterAction = null)
    {
        Debug.LogLannorix("LoadCriAtom:" + target.GetRegistryName() + ", " + target.GetCueSheetName() + ", " + target.GetCueName());
        // Already-loaded sounds return at once without calling afterAction, so work chained on
        // that callback does not run in this case.
        if (RegistryCheck(target))
        {
            yield break;
        }

        var acbExtension = SoundConst.CriWareExtensions.ACB.GetValue<string>();
        var awbExtension = SoundConst.CriWareExtensions.AWB.GetValue<string>();

        //ストレージからダウンロードしたかどうか
        var folderRoot = PathUtil.Combine(new string[]{Application.persistentDataPath, target.GetSoundFolder(), target.GetFolderPath()});
        // The downloaded copy is looked for under StringUtil.HashCode of the cue sheet name plus
        // extension, while the bundled copy below uses the plain names.
        var tempAcbFileName = StringUtil.HashCode(target.GetCueSheetName() + acbExtension);
        var tempAwbFileName = StringUtil.HashCode(target.GetCueSheetName() + awbExtension);
        Debug.LogLannorix("folderRoot:" + Path.Combine(folderRoot, tempAcbFileName) + ", " + Path.Combine(folderRoot, tempAwbFileName));
        if (File.Exists(Path.Combine(folderRoot, tempAcbFileName)))
        {
            target.SetFilePath(folderRoot);
            target.SetAcbFileName(tempAcbFileName);
            target.SetAwbFileName(tempAwbFileName);
            target.HasFile = true;
        }
        else
        {
            //デフォルトの音パスからの取得
            var tempAcbName = target.GetCueSheetName();
            tempAcbFileName = tempAcbName + acbExtension;
            tempAwbFileName = tempAcbName + awbExtension;
            string checkPath;
            // On Android folderRoot stays relative to streaming assets and only checkPath gets the
            // streamingAssetsPath prefix, so the relative path is what SetFilePath stores.
            if (Application.platform == RuntimePlatform.Android)
            {
                folderRoot = PathUtil.Combine(new string[] { target.GetSoundFolder(), target.GetFolderPath() });
                checkPath = Path.Combine(Application.streamingAssetsPath, folderRoot);
            }
            else
            {
                folderRoot = PathUtil.Combine(new string[] { Application.streamingAssetsPath, target.GetSoundFolder(), target.GetFolderPath() });
                checkPath = folderRoot;
            }
            Debug.LogLannorix("checkPath:" + Path.Combine(checkPath, tempAcbFileName) + ", " + Path.Combine(checkPath, tempAwbFileName));
            //www検証用
            if (Path.Combine(checkPath, tempAcbFileName).Contains(URL_CONTAIN))
            {
                WWW www = new WWW(Path.Combine(checkPath, tempAcbFileName));
                while (!www.isDone)
                {
                    yield return www;
                }
                Debug.Log("www.error:" + www.isDone + ", " + www.error);
                if (string.IsNullOrEmpty(www.error))
                {
                    // Streaming sounds need both files: the AWB is probed the same way and the
                    // sound counts as found only if both requests succeed.
                    if (target.IsStreaming && Path.Combine(checkPath, tempAwbFileName).Contains(URL_CONTAIN))
                    {
                        WWW www2 = new WWW(Path.Combine(checkPath, tempAwbFileName));
                        while (!www2.isDone)
                        {
                            yield return www2;
                        }
                        if (string.IsNullOrEmpty(www2.error))
                        {
                            target.SetFilePath(folderRoot);
                            target.SetAcbFileName(tempAcbFileName);
                            target.SetAwbFileName(tempAwbFileName);
                            target.HasFile = true;
                        }
                    }
                    else
                    {
                        // Non-streaming sounds need only the ACB; the AWB name is still filled in.
                        target.SetFilePath(folderRoot);
                        target.SetAcbFileName(tempAcbFileName);
                        target.SetAwbFileName(tempAwbFileName);
                        target.HasFile = true;
                    }
                }
            }
            else
            {
                if (File.Exists(Path.Combine(folderRoot, tempAcbFileName)))
                {
                    // Same rule as above for local paths: the AWB must exist only when the sound
                    // is streaming.
                    if (!target.IsStreaming || (target.IsStreaming && File.Exists(Path.Combine(folderRoot, tempAwbFileName))))
                    {
                        target.SetFilePath(folderRoot);
                        target.SetAcbFileName(tempAcbFileName);
                        target.SetAwbFileName(tempAwbFileName);
                        target.HasFile = true;
                    }
                }
            }
        }

        // When neither location held the files nothing is registered, and Play and Stop for this
        // sound keep returning 0.
        if (target.HasFile)
        {
            Debug.LogLannorix("未登録キューシートなので登録します:" + target.GetAcbFileName() + ", " + target.GetAwbFileName() + ", " + target.GetRegistryName() + ", " + target.GetCueSheetName() + ", " + target.GetCueName());
            // Registers under GetRegistryName, the key used for lookups and removal; the AWB path
            // is passed for non-streaming sounds too.
            var cueSheet = CriAtom.AddCueSheet(target.GetRegistryName(), Path.Combine(target.GetFilePath(), target.GetAcbFileName()), Path.Combine(target.GetFilePath(), target.GetAwbFileName()), null);
            target.SetCriAtomCueSheet(cueSheet);
            RegistList.Add(target);
        }
        // Runs after both a successful and a failed search, but not after the early exit for an
        // already-registered sound.
        if (afterAction != null)
        {
            afterAction();
        }
    }
}
