/*
 * Each member names its gacha cue through a "CueName" EnumValue whose string equals the member
 * name; the two are separate, so renaming a member leaves its cue string unchanged.
 */
using System;

namespace SoundConst
{
    /// <summary>
    /// SE：ガチャ（SceneEffect_Gachaのキュー）
    /// </summary>
    public enum SoundEffectDetail_Gacha
    {
        /// <summary>
        /// The Anim members come first and are alphabetical among themselves.
        /// </summary>
        [EnumValue("CueName", "AnimHit")]
        AnimHit,
        [EnumValue("CueName", "AnimJumpHigh")]
        AnimJumpHigh,
        [EnumValue("CueName", "AnimJumpLow")]
        AnimJumpLow,
        [EnumValue("CueName", "AnimRarityStar")]
        AnimRarityStar,
        [EnumValue("CueName", "AnimShowGirl")]
        AnimShowGirl,
        [EnumValue("CueName", "AnimSuffle")]
        AnimSuffle,
        [EnumValue("CueName", "AnimThrow")]
        AnimThrow,
        [EnumValue("CueName", "AnimTrumpIn")]
        AnimTrumpIn,
        [EnumValue("CueName", "AnimTrumpOut")]
        AnimTrumpOut,
        /// <summary>
        /// CurtainOpen sits between the Anim and Cheer groups, so the list as a whole is not
        /// alphabetical.
        /// </summary>
        [EnumValue("CueName", "CurtainOpen")]
        CurtainOpen,
        /// <summary>
        /// The Cheer cues are ordered Small, Medium, Large, by size rather than by name.
        /// </summary>
        [EnumValue("CueName", "CheerSmall")]
        CheerSmall,
        [EnumValue("CueName", "CheerMedium")]
        CheerMedium,
        [EnumValue("CueName", "CheerLarge")]
        CheerLarge,
    }
}
