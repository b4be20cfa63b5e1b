/*
 * Holds the quest sheet's one cue, LevelUp, named by its CueName string.
 */
using System;

namespace SoundConst
{
    /// <summary>
    /// SE：クエスト（SceneEffect_Questのキュー）
    /// </summary>
    public enum SoundEffectDetail_Quest
    {
        [EnumValue("CueName", "LevelUp")]
        LevelUp,
    }
}
