/*
 * Describes sound effects as non-streamed CriSound entries. Battle effects are named from a string
 * id. Scene effects take their sheet name from a scene enum value and their cue name from a
 * constructor argument.
 */
using System;

/// <summary>
/// SE：戦闘
/// </summary>
public sealed class ZenrilinSoundEffectBattleMotion : CriSound
{
    /// <summary>SEリソースの経路 固定</summary>
    const string BATTLE_EFFECT = "BattleEffect";

    /// <summary>SEのID</summary>
    readonly string _seId;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="seId">SEのID</param>
    public ZenrilinSoundEffectBattleMotion(string seId)
    {
        _seId = seId;
        IsStreaming = false;
    }

    public override string GetSoundFolder()
    {
        return "sound";
    }

    public override string GetFolderPath()
    {
        return "me";
    }

    public override string GetCueName()
    {
        // seId is used as given; "01" gives "BattleEffect_01" for the cue, the cue sheet and the
        // registry name.
        return "BattleEffect_" + _seId;
    }

    public override string GetCueSheetName()
    {
        return "BattleEffect_" + _seId;
    }

    public override string GetRegistryName()
    {
        return GetCueSheetName();
    }
}

/// <summary>
/// SE：シーン
/// </summary>
public sealed class ZenrilinSoundEffectSceneMotion : CriSound
{
    /// <summary>CueSheetの経路 固定</summary>
    const string SCENE_EFFECT = "SceneEffect";

    /// <summary>CueSheet名はSE</summary>
    readonly SoundConst.SoundEffectScene _scene;

    /// <summary>Cue名はAcbファイル名を指定する</summary>
    string _cueName;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="scene">再生するCueSheet</param>
    public ZenrilinSoundEffectSceneMotion(SoundConst.SoundEffectScene scene, string cueName = "")
    {
        _scene = scene;
        IsStreaming = false;
        // An empty or null cueName leaves _cueName null, so GetCueName then returns null.
        if (!string.IsNullOrEmpty(cueName))
        {
            _cueName = cueName;
        }
    }

    public override string GetSoundFolder()
    {
        return "sound";
    }

    public override string GetFolderPath()
    {
        return "me";
    }

    //シーンのCue名がとりにくいのでパラメータでしていできるようにしておく
    public override string GetCueName()
    {
        return _cueName;
    }

    public override string GetCueSheetName()
    {
        // The scene's "CueSheetName" value from GetValue is appended to "SceneEffect_". The cue
        // inside that sheet is chosen separately through _cueName.
        return "SceneEffect_" + _scene.GetValue<string>("CueSheetName");
    }

    public override string GetRegistryName()
    {
        return GetCueSheetName();
    }
}
