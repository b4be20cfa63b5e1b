/*
 * Names the party effect sheet's five cues; each CueName string matches its member's spelling, and
 * renaming a member leaves that string unchanged.
 */
using System;

namespace SoundConst
{
    /// <summary>
    /// SE：パーティ（SceneEffect_Partyのキュー）
    /// </summary>
    public enum SoundEffectDetail_Party
    {
        [EnumValue("CueName", "CardAbsorption")]
        CardAbsorption,
        [EnumValue("CueName", "CardAdvent")]
        CardAdvent,
        [EnumValue("CueName", "EvolutionResult")]
        EvolutionResult,
        [EnumValue("CueName", "FusionResult")]
        FusionResult,
        [EnumValue("CueName", "SpotCharacter")]
        SpotCharacter,
    }
}
