/*
 * Each member sets its music by a "Music" EnumValue integer; the ids run 1 through 9 in member
 * order, with no repeats and no 0.
 */
using System;

namespace SoundConst
{
    /// <summary>
    /// シーンのBGM。MusicはBGMID（"BGM_" + ID のCue/CueSheet）で、0は「BGMなし」なので使わない
    /// </summary>
    public enum SceneMusic
    {
        [EnumValue("Music", 1)]
        Title,
        [EnumValue("Music", 2)]
        TutorialOP,
        /// <summary>
        /// Following the BGM_ naming, Home's cue and cue sheet are BGM_3.
        /// </summary>
        [EnumValue("Music", 3)]
        Home,
        [EnumValue("Music", 4)]
        NomalQuest,
        [EnumValue("Music", 5)]
        SpecialQuest,
        [EnumValue("Music", 6)]
        BattleWin,
        [EnumValue("Music", 7)]
        BattleLose,
        [EnumValue("Music", 8)]
        Gacha,
        [EnumValue("Music", 9)]
        Shop,
    }
}
