/*
 * Names the system sheet's four button and swipe cues.
 */
using System;

namespace SoundConst
{
    /// <summary>
    /// SE：システム（SceneEffect_Systemのキュー）
    /// </summary>
    public enum SoundEffectDetail_System
    {
        [EnumValue("CueName", "ButtonPush")]
        ButtonPush,
        [EnumValue("CueName", "ButtonBack")]
        ButtonBack,
        /// <summary>
        /// The CueName copies the member's spelling, so both must change together.
        /// </summary>
        [EnumValue("CueName", "ButtonCanNowPuth")]
        ButtonCanNowPuth,
        [EnumValue("CueName", "Swipe")]
        Swipe,
    }
}
