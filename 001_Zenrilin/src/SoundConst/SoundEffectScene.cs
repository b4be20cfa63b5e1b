/*
 * Names the five effect scenes by CueSheetName; Party, Quest and System each have a matching
 * detail enum naming their cues.
 */
using System;

namespace SoundConst
{
    /// <summary>
    /// SEのシーン。CueSheet名は"SceneEffect_" + CueSheetNameになる
    /// </summary>
    public enum SoundEffectScene
    {
        [EnumValue("CueSheetName", "Battle")]
        Battle,
        [EnumValue("CueSheetName", "Gacha")]
        Gacha,
        [EnumValue("CueSheetName", "Party")]
        Party,
        [EnumValue("CueSheetName", "Quest")]
        Quest,
        [EnumValue("CueSheetName", "System")]
        System,
    }
}
