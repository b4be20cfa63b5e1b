/*
 * Tags each character voice type with four values: an unkeyed label, CueName, CueSheetName and
 * Streaming. For all 27 members, CueName and CueSheetName repeat the member name exactly, odd
 * spellings included. Streaming is false for None and the eight Battle_ members, and true for the
 * eighteen result, home and event members after them. The members take the values 0 to 26 in
 * declaration order, so inserting one renumbers every later member.
 */
using System;

namespace SoundConst
{
    /// <summary>
    /// キャラクターボイスの種別。
    /// CueName/CueSheetNameは"CGV_グループID_"・"CV_キャラID_"の後ろに付く名前、
    /// StreamingはグループボイスをストリーミングにするかどうかでCVは常にメモリ、
    /// カテゴリなしの値はサウンドテストのボタン表示名。
    /// バトルボイスは即時再生するのでメモリ、それ以外はシーンボイスと同じくストリーミング。
    /// </summary>
    public enum SoundVoiceType
    {
        /// <summary>
        /// Being first, None is 0 and so is the default of any unset SoundVoiceType field or array
        /// element.
        /// </summary>
        [EnumValue("なし"), EnumValue("CueName", "None"), EnumValue("CueSheetName", "None"), EnumValue("Streaming", false)]
        None,
        [EnumValue("バトル：攻撃"), EnumValue("CueName", "Battle_Attack"), EnumValue("CueSheetName", "Battle_Attack"), EnumValue("Streaming", false)]
        Battle_Attack,
        [EnumValue("バトル：被ダメージ"), EnumValue("CueName", "Battle_Damaged"), EnumValue("CueSheetName", "Battle_Damaged"), EnumValue("Streaming", false)]
        Battle_Damaged,
        [EnumValue("バトル：フィニッシュ"), EnumValue("CueName", "Battle_Finish"), EnumValue("CueSheetName", "Battle_Finish"), EnumValue("Streaming", false)]
        Battle_Finish,
        [EnumValue("バトル：スキル"), EnumValue("CueName", "Battle_Skill"), EnumValue("CueSheetName", "Battle_Skill"), EnumValue("Streaming", false)]
        Battle_Skill,
        /// <summary>
        /// WaveController plays this for the formation leader on a normal wave after the first;
        /// wave 0 gets no wave change voice.
        /// </summary>
        [EnumValue("バトル：ウェーブ切替"), EnumValue("CueName", "Battle_WaveChange"), EnumValue("CueSheetName", "Battle_WaveChange"), EnumValue("Streaming", false)]
        Battle_WaveChange,
        /// <summary>
        /// WaveController plays this for the formation leader when a wave whose WaveType is not 0
        /// opens.
        /// </summary>
        [EnumValue("バトル：ボス登場"), EnumValue("CueName", "Battle_BossEntry"), EnumValue("CueSheetName", "Battle_BossEntry"), EnumValue("Streaming", false)]
        Battle_BossEntry,
        /// <summary>
        /// The win and lose members carry Result in both cue strings, unlike the other battle
        /// members.
        /// </summary>
        [EnumValue("バトル：勝利"), EnumValue("CueName", "Battle_Result_Win"), EnumValue("CueSheetName", "Battle_Result_Win"), EnumValue("Streaming", false)]
        Battle_Result_Win,
        [EnumValue("バトル：敗北"), EnumValue("CueName", "Battle_Result_Lose"), EnumValue("CueSheetName", "Battle_Result_Lose"), EnumValue("Streaming", false)]
        Battle_Result_Lose,
        /// <summary>
        /// This is the first member with Streaming true, and every member from here to the end
        /// streams.
        /// </summary>
        [EnumValue("ガチャ結果"), EnumValue("CueName", "Gacha_Result"), EnumValue("CueSheetName", "Gacha_Result"), EnumValue("Streaming", true)]
        Gacha_Result,
        [EnumValue("強化結果"), EnumValue("CueName", "Fusion_Result"), EnumValue("CueSheetName", "Fusion_Result"), EnumValue("Streaming", true)]
        Fusion_Result,
        /// <summary>
        /// Evolusion is spelled the same in the member and in both cue strings; correcting only one
        /// of them makes them differ.
        /// </summary>
        [EnumValue("進化結果"), EnumValue("CueName", "Evolusion_Result"), EnumValue("CueSheetName", "Evolusion_Result"), EnumValue("Streaming", true)]
        Evolusion_Result,
        /// <summary>
        /// The six home members cover five times of day plus Home_General, which carries no time.
        /// </summary>
        [EnumValue("ホーム：朝"), EnumValue("CueName", "Home_Morning"), EnumValue("CueSheetName", "Home_Morning"), EnumValue("Streaming", true)]
        Home_Morning,
        [EnumValue("ホーム：昼"), EnumValue("CueName", "Home_Daytime"), EnumValue("CueSheetName", "Home_Daytime"), EnumValue("Streaming", true)]
        Home_Daytime,
        [EnumValue("ホーム：夕方"), EnumValue("CueName", "Home_Evening"), EnumValue("CueSheetName", "Home_Evening"), EnumValue("Streaming", true)]
        Home_Evening,
        [EnumValue("ホーム：夜"), EnumValue("CueName", "Home_Night"), EnumValue("CueSheetName", "Home_Night"), EnumValue("Streaming", true)]
        Home_Night,
        [EnumValue("ホーム：深夜"), EnumValue("CueName", "Home_Midnight"), EnumValue("CueSheetName", "Home_Midnight"), EnumValue("Streaming", true)]
        Home_Midnight,
        [EnumValue("ホーム：通常"), EnumValue("CueName", "Home_General"), EnumValue("CueSheetName", "Home_General"), EnumValue("Streaming", true)]
        Home_General,
        /// <summary>
        /// Nine event members follow, one for each seasonal event, through Event_EndOfYear.
        /// </summary>
        [EnumValue("イベント：誕生日"), EnumValue("CueName", "Event_Birthday"), EnumValue("CueSheetName", "Event_Birthday"), EnumValue("Streaming", true)]
        Event_Birthday,
        [EnumValue("イベント：正月"), EnumValue("CueName", "Event_NewYear"), EnumValue("CueSheetName", "Event_NewYear"), EnumValue("Streaming", true)]
        Event_NewYear,
        [EnumValue("イベント：バレンタイン"), EnumValue("CueName", "Event_Valentine"), EnumValue("CueSheetName", "Event_Valentine"), EnumValue("Streaming", true)]
        Event_Valentine,
        [EnumValue("イベント：ホワイトデー"), EnumValue("CueName", "Event_WhiteDay"), EnumValue("CueSheetName", "Event_WhiteDay"), EnumValue("Streaming", true)]
        Event_WhiteDay,
        [EnumValue("イベント：七夕"), EnumValue("CueName", "Event_Tanabata"), EnumValue("CueSheetName", "Event_Tanabata"), EnumValue("Streaming", true)]
        Event_Tanabata,
        [EnumValue("イベント：夏"), EnumValue("CueName", "Event_Summer"), EnumValue("CueSheetName", "Event_Summer"), EnumValue("Streaming", true)]
        Event_Summer,
        [EnumValue("イベント：ハロウィン"), EnumValue("CueName", "Event_Halloween"), EnumValue("CueSheetName", "Event_Halloween"), EnumValue("Streaming", true)]
        Event_Halloween,
        /// <summary>
        /// Cristmas is spelled this way in the member and in both cue strings.
        /// </summary>
        [EnumValue("イベント：クリスマス"), EnumValue("CueName", "Event_Cristmas"), EnumValue("CueSheetName", "Event_Cristmas"), EnumValue("Streaming", true)]
        Event_Cristmas,
        [EnumValue("イベント：年末"), EnumValue("CueName", "Event_EndOfYear"), EnumValue("CueSheetName", "Event_EndOfYear"), EnumValue("Streaming", true)]
        Event_EndOfYear,
    }
}
