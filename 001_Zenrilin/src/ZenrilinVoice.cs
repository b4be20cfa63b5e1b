/*
 * Describes voice cue sheets: character voices keyed by group id ("CGV_") or character id ("CV_"),
 * scene voices, and story voices. A character name joins the prefix, the numeric key and a value
 * read from the voice type through GetValue. As a result, one voice type maps to a separate sheet
 * for each character or group. Every type here reports its cue sheet name as its registry name.
 */
using System;

/// <summary>
/// 音声の親
/// </summary>
public abstract class AbstractZenrilinCharacter : CriSound
{
    protected AbstractZenrilinCharacter()
        : base()
    {}

    /// <summary>
    /// Set to true by the group-keyed constructor and to false by the id-keyed one.
    /// </summary>
    public bool IsCharacterGroup { get; set; }
}


/// <summary>
/// 音声取得：キャラクターグループ
/// </summary>
public class ZenrilinCharacterGroupVoice : AbstractZenrilinCharacter
{
    const string CHARACTER_GROUP_VOICE = "CGV";

    // キャラクター・グループID
    readonly int _mediaKey;

    // ボイスタイプ
    readonly SoundConst.SoundVoiceType _voiceType;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="voiceType">ボイスタイプ</param>
    /// <param name="mediaKey">キャラクター・グループID</param>
    public ZenrilinCharacterGroupVoice(SoundConst.SoundVoiceType voiceType, int mediaKey)
    {
        _voiceType = voiceType;
        _mediaKey = mediaKey;
        IsCharacterGroup = true;
        // Streaming is decided for each voice type from its "Streaming" value, whereas id-keyed
        // voices are never streamed.
        IsStreaming = voiceType.GetValue<bool>("Streaming");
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
        // Cue and cue sheet read different values of the voice type ("CueName" and
        // "CueSheetName"). With mediaKey 101, each name is "CGV_101_" followed by its own value.
        return "CGV_" + _mediaKey + "_" + _voiceType.GetValue<string>("CueName");
    }

    public override string GetCueSheetName()
    {
        return "CGV_" + _mediaKey + "_" + _voiceType.GetValue<string>("CueSheetName");
    }

    public override string GetRegistryName()
    {
        return GetCueSheetName();
    }
}

/// <summary>
/// 音声取得：キャラクター
/// </summary>
public sealed class ZenrilinCharacterIdVoice : AbstractZenrilinCharacter
{
    const string CHARACTER_VOICE = "CV";

    // キャラクターID
    readonly int _mediaKey;

    // ボイスタイプ
    readonly SoundConst.SoundVoiceType _voiceType;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="voiceType">ボイスタイプ</param>
    /// <param name="mediaKey">キャラクターID</param>
    public ZenrilinCharacterIdVoice(SoundConst.SoundVoiceType voiceType, int mediaKey)
    {
        _voiceType = voiceType;
        _mediaKey = mediaKey;
        IsCharacterGroup = false;
        // Never streamed, whatever the voice type, unlike the group-keyed variant.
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
        // Same scheme as the group voice with a "CV_" prefix. For example, mediaKey 2001 gives
        // "CV_2001_" followed by the type's "CueName" value.
        return "CV_" + _mediaKey + "_" + _voiceType.GetValue<string>("CueName");
    }

    public override string GetCueSheetName()
    {
        return "CV_" + _mediaKey + "_" + _voiceType.GetValue<string>("CueSheetName");
    }

    public override string GetRegistryName()
    {
        return GetCueSheetName();
    }
}

/// <summary>
/// シーンボイス
/// </summary>
public sealed class ZenrilinSceneVoice : CriSound
{
    /// <summary>
    /// シーン
    /// </summary>
    readonly SoundConst.SceneVoice _scene;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="scene">シーン</param>
    public ZenrilinSceneVoice(SoundConst.SceneVoice scene)
    {
        _scene = scene;
        // Scene voices are always streamed, and their names come straight from the scene's values
        // with no prefix or key.
        IsStreaming = true;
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
        return _scene.GetValue<string>("CueName");
    }

    public override string GetCueSheetName()
    {
        return _scene.GetValue<string>("CueSheetName");
    }

    public override string GetRegistryName()
    {
        return GetCueSheetName();
    }
}

/// <summary>
/// ボイス：専用ストーリー
/// </summary>
public sealed class ZenrilinStoryVoice : AbstractZenrilinMusic
{
    /// <summary>Cueの経路 固定</summary>
    const string VOICE = "Voice";

    /// <summary>CueSheetの経路 固定</summary>
    const string STORY = "Story";

    /// <summary>ストーリーID</summary>
    readonly int _storyId;

    /// <summary>ボイスID</summary>
    readonly int _voiceId;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="storyId">ストーリーID</param>
    /// <param name="voiceId">ボイスID</param>
    public ZenrilinStoryVoice(int storyId, int voiceId)
    {
        // Derives from the music base, so IsMusicBase exists here but stays false.
        _storyId = storyId;
        _voiceId = voiceId;
        IsStreaming = true;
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
        // Cue and sheet use different ids: storyId 5 with voiceId 3 gives the cue "Voice_3" in the
        // sheet "Story_5".
        return "Voice_" + _voiceId;
    }

    public override string GetCueSheetName()
    {
        return "Story_" + _storyId;
    }

    public override string GetRegistryName()
    {
        return GetCueSheetName();
    }
}
