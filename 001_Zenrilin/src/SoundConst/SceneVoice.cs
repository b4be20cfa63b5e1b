/*
 * Each member pairs a "CueName" with a "CueSheetName"; every sheet name is "SceneVoice_" followed
 * by the cue name, e.g. Gacha plays cue Gacha from SceneVoice_Gacha.
 */
using System;

namespace SoundConst
{
    /// <summary>
    /// シーンボイス。CueSheet名は他のサウンドと同じく「カテゴリ名_キー」（ZenrilinCode.SoundCategory.SceneVoice）
    /// </summary>
    public enum SceneVoice
    {
        [EnumValue("CueName", "Title"), EnumValue("CueSheetName", "SceneVoice_Title")]
        Title,
        [EnumValue("CueName", "Gacha"), EnumValue("CueSheetName", "SceneVoice_Gacha")]
        Gacha,
        [EnumValue("CueName", "Shop"), EnumValue("CueSheetName", "SceneVoice_Shop")]
        Shop,
    }
}
