/*
 * Maps each CRI file kind to the extension string held in its EnumValue.
 */
using System;

namespace SoundConst
{
    /// <summary>
    /// CRIファイルの拡張子。CueSheet名の後ろに付ける
    /// </summary>
    public enum CriWareExtensions
    {
        [EnumValue(".acb")]
        ACB,
        [EnumValue(".awb")]
        AWB,
    }
}
