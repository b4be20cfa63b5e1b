/*
 * Background-music controller. Each ChangeMusic overload turns its arguments into music
 * descriptors and starts LoadMusic. LoadMusic fades out whatever is playing, waits, unloads all
 * previous cue sheets, then loads the new ones and plays the base entry with a fade-in. Fades use
 * iTween.ValueTo, which calls UpdateFadeIn or UpdateFadeOut by name on every step and SetFadeOut
 * when the fade-out ends. SetFadeOut stops the tracked players, restores the stored volume and
 * clears _fadeOutFlg, the flag LoadMusic polls before unloading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Common.Scripts.Util;
using System.Linq;
using System;

/// <summary>
/// BGM制御クラス
/// </summary>
public class MusicController : AbstractCriSoundController
{
    /// <summary>
    /// フェードアウト処理中かどうか
    /// </summary>
    private bool _fadeOutFlg;

    /// <summary>
    /// Set before base Initialize so the music level is read and kept separately from effects.
    /// </summary>
    public override void Initialize()
    {
        VolumeKey = "MusicVolume";
        base.Initialize();
    }

    /// <summary>
    /// BGMを変更します.
    /// </summary>
    /// <param name="bgmId"></param>
    /// <param name="autoStart"></param>
    /// <param name="fadeOutTime"></param>
    /// <param name="fadeInTime"></param>
    /// <param name="startTime"></param>
    public void ChangeMusic(int bgmId, bool autoStart = true, float fadeOutTime = 0, float fadeInTime = 0, int startTime = 0)
    {
        // An id of 0 means no change, so the current music keeps playing.
        if (bgmId == 0) return;
        ZenrilinMusic[] musics = { new ZenrilinMusic(bgmId, true) };
        StartCoroutine(LoadMusic(musics, autoStart, fadeOutTime, fadeInTime, startTime));
    }

    /// <summary>
    /// BGMを変更します.
    /// </summary>
    /// <param name="sceneMusic"></param>
    /// <param name="autoStart"></param>
    /// <param name="fadeOutTime"></param>
    /// <param name="fadeInTime"></param>
    /// <param name="startTime"></param>
    public void ChangeMusic(SoundConst.SceneMusic sceneMusic, bool autoStart = true, float fadeOutTime = 0, float fadeInTime = 0, int startTime = 0)
    {
        var bgmId = sceneMusic.GetValue<int>("Music");
        ChangeMusic(bgmId, autoStart, fadeOutTime, fadeInTime, startTime);
    }

    /// <summary>
    /// バトルのBGMを変更します.
    /// </summary>
    /// <param name="passiveSkillId"></param>
    /// <param name="songId"></param>
    public void ChangeMusic(int passiveSkillId, int songId, bool autoStart = true, float fadeOutTime = 0, float fadeInTime = 0, int startTime = 0)
    {
        // Both ids are needed; either being 0 cancels the change.
        if (passiveSkillId == 0 || songId == 0) return;

        var progressMusic = new ZenrilinMusic(songId, false);
        var ambit = new ZenrilinPassiveSkill(passiveSkillId, true);
        // LoadMusic loads the entry without IsMusicBase first and the one with it second, and
        // plays only the latter.
        AbstractZenrilinMusic[] musics = { progressMusic, ambit };
        StartCoroutine(LoadMusic(musics, autoStart, fadeOutTime, fadeInTime, startTime));
    }

    /// <summary>
    /// Criリソース読み込み処理.
    /// </summary>
    private IEnumerator LoadMusic(AbstractZenrilinMusic[] abstractZenrilinMusics, bool autoStart, float fadeOutTime, float fadeInTime, int startTime)
    {
        // Null input, or no entry marked IsMusicBase, does nothing.
        if (abstractZenrilinMusics != null && abstractZenrilinMusics.Any(x => x.IsMusicBase))
        {
            var loaded = new bool[abstractZenrilinMusics.Count()];
            for (var i = 0; i < abstractZenrilinMusics.Count(); i++)
            {
                loaded[i] = RegistryCheck(abstractZenrilinMusics[i]);
            }
            // If any entry is already registered the whole change is skipped, so asking for the
            // music already loaded does not restart it.
            if (!loaded.Any(x => x))
            {
                // Fades only when some tracked player is Playing; otherwise the wait below passes
                // at once unless an earlier fade-out is still running.
                if (RegistList.Any(x => x.GetPlayer().GetStatus() == CriAtomExPlayback.Status.Playing))
                {
                    _fadeOutFlg = true;
                    FadeOutExecute(fadeOutTime);
                }
                while (_fadeOutFlg)
                {
                    yield return 0;
                }
                // Unloading only after the fade keeps the old sheets available while they are
                // still audible.
                UnloadRegistList();


                // 優先度以外のミュージックがあった場合
                if (abstractZenrilinMusics.Any(x => x.IsMusicBase))
                {
                    // When base and non-base entries are mixed, the non-base one is loaded first
                    // and the base one only in its callback, so the two loads never overlap.
                    if (abstractZenrilinMusics.Any(x => !x.IsMusicBase))
                    {
                        var sub = abstractZenrilinMusics.Where(x => !x.IsMusicBase).First();
                        var main = abstractZenrilinMusics.Where(x => x.IsMusicBase).First();
                        // With autoStart false this branch loads nothing at all, and the yield
                        // break below also skips the loop.
                        if (autoStart)
                        {
                            //同時にストリーミングを読み込むとパフォーマンスに影響が出るので、少し遅らせて読み込み開始を行っています
                            StartCoroutine(LoadCriAtom(sub, () =>
                            {
                                StartCoroutine(LoadCriAtom(main, () =>
                                {
                                    // Stops anything still on the shared source before the new cue
                                    // starts.
                                    StopAll();
                                    Play(main, fadeInTime, startTime);
                                }));
                            }));
                        }
                        yield break;
                    }
                }
                // 優先順位がない場合はそのまま音声を鳴らす
                foreach (var x in abstractZenrilinMusics)
                {
                    // Each base entry is loaded and played; with several, every later completion
                    // stops the one before it.
                    if (autoStart && x.IsMusicBase)
                    {
                        StartCoroutine(LoadCriAtom(x, () =>
                            {
                                StopAll();
                                Play(x, fadeInTime, startTime);
                            }));
                    }
                }
            }
        }
    }

    /// <summary>
    /// 再生処理
    /// </summary>
    /// <param name="info"></param>
    /// <param name="fadeTime"></param>
    public void Play(AbstractZenrilinMusic info, float fadeTime = 0, int startTime = 0)
    {
        // canPlayBack is false, so no new playback starts while the last one of this sheet is
        // still preparing or playing; a miss returns 0 without stopping the fade-in.
        Play(info, info.GetCueName(), false);
        FadeInExecute(fadeTime);
    }

    /// <summary>
    /// フェードイン処理
    /// </summary>
    /// <param name="fadeInTime"></param>
    private void FadeInExecute(float fadeInTime = 0f)
    {
        var targetOption = new Hashtable()
        {
            {"from", 0f},
            {"to", GetVolume()},
            {"time", fadeInTime},
            {"easeType", "Linear"},
            {"onupdate", "UpdateFadeIn"},
        };
        // iTween invokes the onupdate method on this GameObject by name, so renaming UpdateFadeIn
        // breaks the fade.
        iTween.ValueTo(gameObject, targetOption);
    }

    /// <summary>
    /// フェードイン作動中に動く処理
    /// </summary>
    /// <param name="value"></param>
    private void UpdateFadeIn(float value)
    {
        CriAtomSource.volume = value;
    }

    /// <summary>
    /// サウンドを止める
    /// </summary>
    public void Stop(float fadeOutTime = 0f)
    {
        // Only starts the fade-out; the players are stopped in SetFadeOut once it ends.
        FadeOutExecute(fadeOutTime);
    }

    private void FadeOutExecute(float fadeOutTime = 0f)
    {
        // Raised here as well so a waiting LoadMusic holds until SetFadeOut runs.
        _fadeOutFlg = true;
        var targetOption = new Hashtable()
        {
            {"from", GetVolume()},
            {"to", 0f},
            {"time", fadeOutTime},
            {"easeType", "Linear"},
            {"onupdate", "UpdateFadeOut"},
            {"oncomplete", "SetFadeOut"},
            {"oncompletetarget", gameObject},
        };
        iTween.ValueTo(gameObject, targetOption);
    }

    /// <summary>
    /// Called by iTween when the fade-out completes; stopping every tracked player before restoring
    /// the saved volume lets the next cue start at the normal level.
    /// </summary>
    private void SetFadeOut()
    {
        foreach (var x in RegistList)
        {
            x.GetPlayer().Stop();
        }
        CriAtomSource.volume = GetVolume();
        _fadeOutFlg = false;
    }


    private void UpdateFadeOut(float value)
    {
        CriAtomSource.volume = value;
    }
}
