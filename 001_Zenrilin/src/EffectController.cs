/*
 * Sound-effect front end for the base controller. Each call builds a new
 * ZenrilinSoundEffectBattleMotion or ZenrilinSoundEffectSceneMotion from an id, a scene or a
 * detail enum's "CueName" value, and passes it to LoadCriAtom, Play or Stop. A new object still
 * reaches the sheet loaded earlier because the base matches entries by registry name. Volume is
 * stored under its own key.
 */
using System;
using UnityEngine;
using Assets.Common.Scripts.Util;

/// <summary>
/// 効果音制御クラス
/// </summary>
public class EffectController : AbstractCriSoundController
{
    public void Load(string seId)
    {
        // Null or empty ids are ignored; loading runs as a coroutine, so a Play right after it
        // returns 0 until the sheet is registered.
        if (string.IsNullOrEmpty(seId)) return;

        var effect = new ZenrilinSoundEffectBattleMotion(seId);
        StartCoroutine(LoadCriAtom(effect));
    }

    public uint Play_Effect(string seId)
    {
        // Returns 0 for an empty id, just as Play does for a sheet not yet loaded.
        if (string.IsNullOrEmpty(seId)) return 0;

        var effect = new ZenrilinSoundEffectBattleMotion(seId);
        return Play(effect, effect.GetCueName());
    }

    public override void Initialize()
    {
        // Set before base Initialize so the stored volume is read from this key.
        VolumeKey = "EffectVolume";
        base.Initialize();
    }

    /// <summary>
    /// 事前読み込み処理
    /// </summary>
    public void Load(SoundConst.SoundEffectScene scene)
    {
        // LoadCriAtom uses the cue name only in its log output, so an empty one is enough for
        // loading.
        var effect = new ZenrilinSoundEffectSceneMotion(scene, string.Empty);
        StartCoroutine(LoadCriAtom(effect));
    }

    /// <summary>
    /// システムシーンの再生処理
    /// </summary>
    public uint Play_System(SoundConst.SoundEffectDetail_System effectDetail)
    {
        // The scene is fixed to System, so this plays only once the matching sheet is registered;
        // until then it returns 0.
        var effect = new ZenrilinSoundEffectSceneMotion(SoundConst.SoundEffectScene.System, effectDetail.GetValue<string>("CueName"));
        return Play(effect, effect.GetCueName());
    }

    /// <summary>
    /// クエストシーンの再生処理
    /// </summary>
    public uint Play_Quest(SoundConst.SoundEffectDetail_Quest effectDetail)
    {
        var effect = new ZenrilinSoundEffectSceneMotion(SoundConst.SoundEffectScene.Quest, effectDetail.GetValue<string>("CueName"));
        return Play(effect, effect.GetCueName());
    }

    /// <summary>
    /// ガシャシーンの再生処理
    /// </summary>
    public uint Play_Gacha(SoundConst.SoundEffectDetail_Gacha effectDetail)
    {
        var effect = new ZenrilinSoundEffectSceneMotion(SoundConst.SoundEffectScene.Gacha, effectDetail.GetValue<string>("CueName"));
        return Play(effect, effect.GetCueName());
    }

    /// <summary>
    /// バトルシーンの再生処理
    /// </summary>
    public uint Play_Battle(SoundConst.SoundEffectDetail_Battle effectDetail, bool canPlayBack = true)
    {
        var effect = new ZenrilinSoundEffectSceneMotion(SoundConst.SoundEffectScene.Battle, effectDetail.GetValue<string>("CueName"));
        // With canPlayBack false the cue is skipped while the last playback of the Battle sheet is
        // still preparing or playing.
        return Play(effect, effect.GetCueName(), canPlayBack);
    }

    /// <summary>
    /// パーティシーンの再生処理
    /// </summary>
    public uint Play_Party(SoundConst.SoundEffectDetail_Party effectDetail)
    {
        var effect = new ZenrilinSoundEffectSceneMotion(SoundConst.SoundEffectScene.Party, effectDetail.GetValue<string>("CueName"));
        return Play(effect, effect.GetCueName());
    }

    /// <summary>
    /// 音停止処理
    /// </summary>
    public uint Stop(SoundConst.SoundEffectScene scene)
    {
        // Stops only the last playback tracked for that scene's sheet.
        var effect = new ZenrilinSoundEffectSceneMotion(scene, string.Empty);
        return Stop(effect);
    }

    /// <summary>
    /// 単発音停止処理
    /// </summary>
    public uint Stop_Battle(SoundConst.SoundEffectDetail_Battle effectDetail)
    {
        var effect = new ZenrilinSoundEffectSceneMotion(SoundConst.SoundEffectScene.Battle, effectDetail.GetValue<string>("CueName"));
        return Stop(effect);
    }
}
