/// <summary>
/// Battle enumerations for entity sides, combo timing grades, shake kinds, buffs, skill kinds,
/// finisher movement, tween choice and UI positioning.
/// </summary>
public enum EntityType
{
    // Mobs in the z order
    ENEMY,
    PLAYER,
}

public enum ComboTimingType
{
    good,
    just,
    bad,
}

public enum ShakeType{
    skill,
    regular,
    finishBlow,
}

public enum BuffType
{
    /// <summary>
    /// None is -1, so the first real buff gets the value zero.
    /// </summary>
    None = -1,
    DisableDelayEffect, // ディレイ無効
}

public enum DeBuffType
{
    None = -1,
}

public enum SkillType{
    SpecialSkill,
    FinishBlowSkill,
}

public enum FinishBlowAttackType{
    inPlace,
    toCenter,
    toTarget,
}

public enum FTAnim
{
    UseEditorTween,
    UseFTanimation,
}

public enum FTPositionType
{
    UIposition,
    FromWorldPositionToUi,
}
