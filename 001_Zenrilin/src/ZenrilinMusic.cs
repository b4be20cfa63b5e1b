/// <summary>
/// 音楽のベース
/// </summary>
public abstract class AbstractZenrilinMusic : CriSound
{
    /// <summary>
    /// Holdon音源を持っているか？
    /// </summary>
    public bool IsMusicBase;

    /// <summary>
    /// Leaves IsMusicBase false; the concrete constructors then set it from their isMusicBase
    /// argument.
    /// </summary>
    protected AbstractZenrilinMusic()
        : base()
    {}
}

/// <summary>
/// BGM
/// </summary>
public sealed class ZenrilinMusic : AbstractZenrilinMusic
{
    /// <summary>BGM用の経路 固定</summary>
    const string BGM = "BGM";

    /// <summary>BGM用のID</summary>
    readonly int _bgmId;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="bgmId">再生するBGMID</param>
    public ZenrilinMusic(int bgmId, bool isMusicBase)
    {
        _bgmId = bgmId;
        //BGMはストリーミング
        IsStreaming = true;
        // Stored as given and not used in any name below, so it has no effect on which sheet or
        // cue is chosen.
        IsMusicBase = isMusicBase;
    }

    public override string GetSoundFolder()
    {
        return "sound";
    }

    public override string GetFolderPath()
    {
        return "me";
    }

    /// <summary>
    /// Cue and cue sheet share one name, and the registry name repeats it. For example, bgmId 12
    /// gives "BGM_12" for all three.
    /// </summary>
    public override string GetCueName()
    {
        return "BGM_" + _bgmId;
    }

    public override string GetCueSheetName()
    {
        return "BGM_" + _bgmId;
    }

    public override string GetRegistryName()
    {
        return GetCueSheetName();
    }
}

/// <summary>
/// パッシブスキル
/// </summary>
public sealed class ZenrilinPassiveSkill : AbstractZenrilinMusic
{
    /// <summary>パッシブスキル用の経路 固定</summary>
    const string PASSIVE_SKILL = "PassiveSkill";

    /// <summary>パッシブスキル用のID</summary>
    readonly int _passiveSkillId;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="passiveSkillId">再生するパッシブスキルID</param>
    /// <param name="isMusicBase">ベースかどうか</param>
    public ZenrilinPassiveSkill(int passiveSkillId, bool isMusicBase)
    {
        _passiveSkillId = passiveSkillId;
        // Passive skill sheets are not streamed, unlike BGM, which is always streamed.
        IsStreaming = false;
        IsMusicBase = isMusicBase;
    }

    public override string GetSoundFolder()
    {
        return "sound";
    }

    public override string GetFolderPath()
    {
        return "me";
    }

    /// <summary>
    /// Built like the BGM names but with a "PassiveSkill_" prefix; passiveSkillId 3 gives
    /// "PassiveSkill_3" for the cue, the cue sheet and the registry name.
    /// </summary>
    public override string GetCueName()
    {
        return "PassiveSkill_" + _passiveSkillId;
    }

    public override string GetCueSheetName()
    {
        return "PassiveSkill_" + _passiveSkillId;
    }

    public override string GetRegistryName()
    {
        return GetCueSheetName();
    }
}
