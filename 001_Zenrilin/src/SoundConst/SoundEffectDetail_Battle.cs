/*
 * Each member names its battle cue through a "CueName" EnumValue whose string equals the member
 * name; the two are separate, so renaming a member leaves its cue string unchanged.
 */
using System;

namespace SoundConst
{
    /// <summary>
    /// SE：バトル（SceneEffect_Battleのキュー）
    /// </summary>
    public enum SoundEffectDetail_Battle
    {
        /// <summary>
        /// Members run in alphabetical order of cue name.
        /// </summary>
        [EnumValue("CueName", "ChargeShot")]
        ChargeShot,
        [EnumValue("CueName", "DropCharacter")]
        DropCharacter,
        [EnumValue("CueName", "DropEventItem")]
        DropEventItem,
        [EnumValue("CueName", "DropGrowth")]
        DropGrowth,
        [EnumValue("CueName", "DropHeal")]
        DropHeal,
        [EnumValue("CueName", "EnemyDefeat")]
        EnemyDefeat,
        [EnumValue("CueName", "LeaderSelect")]
        LeaderSelect,
        [EnumValue("CueName", "SkillCutIn")]
        SkillCutIn,
        [EnumValue("CueName", "TargetSelect")]
        TargetSelect,
    }
}
