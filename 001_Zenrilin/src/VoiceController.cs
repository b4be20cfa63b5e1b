/*
 * Loads and plays character, scene and story voices through the base class's LoadCriAtom coroutine
 * and Play method. Each request builds a small CriSound descriptor whose names identify the cue
 * sheet and the cue. Loading and playing are separate calls that rebuild the same names from the
 * same arguments. Each character voice loads two sheets, one keyed by character group and one by
 * character id. The home-screen flow shares one field: SetHomeSceneVoice picks a voice type into
 * _voiceType, and PlayHomeSceneVoice later plays that type.
 */
using Zenrilin.Core.ViewModel.Master;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Voice controller
/// </summary>
public class VoiceController : AbstractCriSoundController
{
    /// <summary>ホーム画面ボイスの種別</summary>
    SoundConst.SoundVoiceType _voiceType;

    /// <summary>
    /// Constructor
    /// </summary>
    public VoiceController() : base() { }

    /// <summary>
    /// Resolves each id's group from the masters and loads the eight battle voice types for it. A
    /// null models array, or an id missing from it, ends the whole method, so ids after that one
    /// are not loaded. For example, ids {1, 9, 2} with no master for 9 load only character 1.
    /// </summary>
    public void SetBattleSceneVoice(int[] characterIds, CharacterMasterViewModel[] models)
    {
        foreach (var characterId in characterIds)
        {
            if (models == null || models.All(x => x.CharacterId != characterId))
            {
                return;
            }
            var characterMaster = models.First(x => x.CharacterId == characterId);
            SetBattleSceneVoice(characterId, characterMaster.CharacterGroupId);
        }
    }

    /// <summary>
    /// Enemies load only when HasVoice is set and both ids are positive. Other enemies are skipped
    /// without stopping the loop.
    /// </summary>
    public void SetBattleSceneVoice(EnemyCharacterMasterViewModel[] models)
    {
        foreach (var x in models)
        {
            if (x.HasVoice && x.CharacterId > 0 && x.CharacterGroupId > 0)
            {
                SetBattleSceneVoice(x.CharacterId, x.CharacterGroupId);
            }
        }
    }

    /// <summary>
    /// Each SetVoice call starts two load coroutines, so one character starts sixteen loads.
    /// </summary>
    private void SetBattleSceneVoice(int characterId, int characterGroupId)
    {
        SetVoice(SoundConst.SoundVoiceType.Battle_Attack        , characterId, characterGroupId);
        SetVoice(SoundConst.SoundVoiceType.Battle_Damaged       , characterId, characterGroupId);
        SetVoice(SoundConst.SoundVoiceType.Battle_Finish        , characterId, characterGroupId);
        SetVoice(SoundConst.SoundVoiceType.Battle_Skill         , characterId, characterGroupId);
        SetVoice(SoundConst.SoundVoiceType.Battle_WaveChange    , characterId, characterGroupId);
        SetVoice(SoundConst.SoundVoiceType.Battle_BossEntry     , characterId, characterGroupId);
        SetVoice(SoundConst.SoundVoiceType.Battle_Result_Win    , characterId, characterGroupId);
        SetVoice(SoundConst.SoundVoiceType.Battle_Result_Lose   , characterId, characterGroupId);
    }
    
    /// <summary>
    /// Starts the group-keyed and id-keyed loads as separate coroutines with no callback, so this
    /// method returns before either finishes.
    /// </summary>
    public void SetVoice(SoundConst.SoundVoiceType voiceType, int characterId, int characterGroupId)
    {
        var infoGv = new ZenrilinCharacterGroupVoice(voiceType, characterGroupId);
        StartCoroutine(LoadCriAtom(infoGv, null));

        var infoV = new ZenrilinCharacterIdVoice(voiceType, characterId);
        StartCoroutine(LoadCriAtom(infoV, null));
    }

    /// <summary>
    /// Plays only the id-keyed cue; the group-keyed sheet that SetVoice also loads is not used
    /// here.
    /// </summary>
    public void PlayVoice(SoundConst.SoundVoiceType voiceType, int characterId)
    {
        var info = new ZenrilinCharacterIdVoice(voiceType, characterId);
        Play(info, info.GetCueName(), true);
    }

    /// <summary>
    /// シーンボイスのセット
    /// </summary>
    /// <param name="scene">シーン</param>
    public void SetSceneVoice(SoundConst.SceneVoice scene, bool autoStart = true)
    {
        var info = new ZenrilinSceneVoice(scene);
        // When RegistryCheck passes for this scene, the method returns before unloading anything,
        // and autoStart is ignored.
        if (RegistryCheck(info))
        {
            return;
        }

        // Reached only when the scene is not yet registered. The callback given to LoadCriAtom
        // plays the scene's cue only when autoStart is true.
        UnloadRegistList();
        StartCoroutine(LoadCriAtom(info, () => 
        {
            if (autoStart)
            {
                Play(info, info.GetCueName(), true);
            }
        }));
    }

    /// <summary>
    /// シーンボイスの再生
    /// </summary>
    /// <param name="scene">シーン</param>
    public void PlaySceneVoice(SoundConst.SceneVoice scene)
    {
        var info = new ZenrilinSceneVoice(scene);
        Debug.Log("info:" + info.GetRegistryName() + ", " + info.GetCueSheetName() + ", " + info.GetCueName());
        Play(info, info.GetCueName(), true);
    }

    /// <summary>
    /// ホーム画面ボイスが設定されているか
    /// </summary>
    public bool HasHomeSceneVoiceSetting()
    {
        // None is the value SetHomeSceneVoice resets to, and it stays None when no candidate was
        // chosen.
        return _voiceType != SoundConst.SoundVoiceType.None;
    }

    /// <summary>
    /// ホーム画面ボイスのセット
    /// </summary>
    /// <param name="characterId">Selected character ID</param> 
    /// <param name="models">Character masters</param>
    /// <param name="now">Current time</param>
    public void SetHomeSceneVoice(int characterId, CharacterMasterViewModel[] models, DateTimeOffset now)
    {
        //最初に初期化
        _voiceType = SoundConst.SoundVoiceType.None;

        // Null masters, or masters without this id, leave _voiceType at None.
        if (models == null || models.All(x => x.CharacterId != characterId))
        {
            return;
        }
        var characterMaster = models.First(x => x.CharacterId == characterId);
        var birthDay = characterMaster.BirthDay;

        // Home候補リスト
        var suffleList = new List<SoundConst.SoundVoiceType>();
        Debug.LogLannorix("SetHomeSceneVoice:" + characterId + ", " + now.ToString("MMdd"));
        // BirthDay is compared as a month-day string; for example, February 14 formats as "0214".
        if (birthDay == now.ToString("MMdd"))
        {
            suffleList.Add(SoundConst.SoundVoiceType.Event_Birthday);
        }
        // Each event window is half-open [start, end) in now's year, and the windows can overlap.
        // July 7 adds both Event_Tanabata and Event_Summer. December 24 at 20:00 yields
        // Event_Cristmas, Home_Night and Home_General.
        if (new DateTime(now.Year, 1, 1) <= now && now < new DateTime(now.Year, 1, 4))
        {
            suffleList.Add(SoundConst.SoundVoiceType.Event_NewYear);
        }
        if (new DateTime(now.Year, 2, 14) <= now && now < new DateTime(now.Year, 2, 15))
        {
            suffleList.Add(SoundConst.SoundVoiceType.Event_Valentine);
        }
        if (new DateTime(now.Year, 3, 14) <= now && now < new DateTime(now.Year, 3, 15))
        {
            suffleList.Add(SoundConst.SoundVoiceType.Event_WhiteDay);
        }
        if (new DateTime(now.Year, 7, 7) <= now && now < new DateTime(now.Year, 7, 8))
        {
            suffleList.Add(SoundConst.SoundVoiceType.Event_Tanabata);
        }
        if (new DateTime(now.Year, 7, 1) <= now && now < new DateTime(now.Year, 9, 1))
        {
            suffleList.Add(SoundConst.SoundVoiceType.Event_Summer);
        }
        if (new DateTime(now.Year, 10, 31) <= now && now < new DateTime(now.Year, 11, 1))
        {
            suffleList.Add(SoundConst.SoundVoiceType.Event_Halloween);
        }
        if (new DateTime(now.Year, 12, 24) <= now && now < new DateTime(now.Year, 12, 26))
        {
            suffleList.Add(SoundConst.SoundVoiceType.Event_Cristmas);
        }
        // The end bound is January 1 of the next year, so every moment from December 28 through 31
        // matches.
        if (new DateTime(now.Year, 12, 28) <= now && now < new DateTime(now.Year + 1, 1, 1))
        {
            suffleList.Add(SoundConst.SoundVoiceType.Event_EndOfYear);
        }
        // Exactly one time-of-day type is added, because the five hour ranges cover 0 to 23
        // without overlap. For example, hour 5 gives Home_Midnight and hour 6 gives Home_Morning.
        var hour = now.Hour;
        if (6 <= hour && hour < 10)
        {
            suffleList.Add(SoundConst.SoundVoiceType.Home_Morning);
        }
        if (10 <= hour && hour < 15)
        {
            suffleList.Add(SoundConst.SoundVoiceType.Home_Daytime);
        }
        if (15 <= hour && hour < 18)
        {
            suffleList.Add(SoundConst.SoundVoiceType.Home_Evening);
        }
        if (18 <= hour && hour < 22)
        {
            suffleList.Add(SoundConst.SoundVoiceType.Home_Night);
        }
        if (22 <= hour || hour < 6)
        {
            suffleList.Add(SoundConst.SoundVoiceType.Home_Midnight);
        }
        // Home_General is added in every case, so the candidate list is never empty.
        suffleList.Add(SoundConst.SoundVoiceType.Home_General);

        if (suffleList.Any())
        {
            SetHomeSoundVoice(suffleList, characterMaster);
        }
    }

    /// <summary>
    /// Set home screen sound
    /// </summary>
    /// <param name="suffleList">Home candidate list</param>
    /// <param name="characterMaster">Character master</param>
    private void SetHomeSoundVoice(List<SoundConst.SoundVoiceType> suffleList, CharacterMasterViewModel characterMaster)
    {
        // A candidate type becomes a choice only if both its group-keyed and id-keyed entries pass
        // RegistryCheck, checked right after SetVoice starts their loads.
        var loadedList = new List<SoundConst.SoundVoiceType>();
        foreach (var voiceType in suffleList)
        {
            var infoGv = new ZenrilinCharacterGroupVoice(voiceType, characterMaster.CharacterGroupId);
            var infoV = new ZenrilinCharacterIdVoice(voiceType, characterMaster.CharacterId);
            SetVoice(voiceType, characterMaster.CharacterId, characterMaster.CharacterGroupId);
            if (RegistryCheck(infoGv) && RegistryCheck(infoV))
            {
                loadedList.Add(voiceType);
            }
        }

        // When no candidate passes, _voiceType keeps the None set at the start of
        // SetHomeSceneVoice.
        if (loadedList.Any())
        {
            foreach (var x in loadedList)
            {
                Debug.Log("voiceType:" + x);
            }
            // One loaded type is taken through FirstToRandom and stored for PlayHomeSceneVoice.
            var voiceType = loadedList.FirstToRandom();
            Debug.Log("voiceType Ramdom:" + voiceType);
            _voiceType = voiceType;
        }
    }

    /// <summary>登録済みの音声を再生</summary>
    public void PlayHomeSceneVoice(int characterId)
    {
        Debug.LogLannorix("PlayHomeSceneVoice:" + _voiceType);
        // Uses whatever _voiceType holds, including None when nothing was chosen, and plays only
        // the id-keyed cue.
        var info = new ZenrilinCharacterIdVoice(_voiceType, characterId);
        Play(info, info.GetCueName(), false);
    }

    /// <summary>
    /// ストーリー専用ボイスのセット
    /// </summary>
    /// <param name="storyId">ストーリーID</param>
    public void SetStoryVoice(int storyId)
    {
        // Voice id 0 does not enter the cue sheet name, which depends only on storyId. This loads
        // the story sheet that PlayStoryVoice later plays cues from.
        var info = new ZenrilinStoryVoice(storyId, 0);
        StartCoroutine(LoadCriAtom(info, null));
    }

    /// <summary>
    /// ストーリー専用ボイスの再生
    /// </summary>
    /// <param name="storyId">ストーリーID</param>
    /// <param name="voiceId">ボイスID</param>
    protected internal void PlayStoryVoice(int storyId, int voiceId)
    {
        var info = new ZenrilinStoryVoice(storyId, voiceId);
        Debug.Log("info:" + info.GetRegistryName() + ", " + info.GetCueSheetName() + ", " + info.GetCueName());
        Play(info, info.GetCueName(), true);
    }

    public override void Initialize()
    {
        // The key is assigned before base.Initialize so that it is already in place when the base
        // initialization runs.
        VolumeKey = "VoiceVolume";
        base.Initialize();
    }
}
