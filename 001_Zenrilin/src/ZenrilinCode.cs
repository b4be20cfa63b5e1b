/*
 * Gathers game-wide constants in one class: enums for sound, elements, characters, quests, gacha,
 * items, banners and security, plus request parameter names, stat caps and fixed world IDs. Some
 * enum members carry EnumValue attributes. Single-argument ones attach one value, such as a label
 * or a double. Two-argument ones take one of the string constants near the end of the class as the
 * first argument, so a member can hold two separately keyed values. Members without explicit
 * numbers count on from the previous one, so inserting or reordering them changes the numbers of
 * later members.
 */
using System;
// ===============================================
// 概要
// -----------------------------------------------
// 定数、EnumやID管理を行うスクリプトです。
// 
// ===============================================



//----------------------------------------
// グローバル定数設定
//----------------------------------------
public class ZenrilinCode
{
    /// <summary>
    /// Values start at 1, so default(SoundCategory), which is 0, matches no member.
    /// </summary>
    public enum SoundCategory
    {
        BGM             = 1,  // バトル、演出に使用するBGM
        PassiveSkill    = 2,  // 戦闘スキルボイス。憑依スキル発動音も可
        CGV             = 3,  // キャラごとのBGM
        CV              = 4,  // キャラクターの声
        SceneVoice      = 5,  // シーンボイス
        Story           = 6,  // ストーリー
        SceneEffect     = 7,  // 演出の効果音
        BattleEffect    = 8,  // バトルの演出で流すSE
    }

    /// <summary>
    /// Values 1 to 3 follow startup, tutorial start and tutorial end.
    /// </summary>
    public enum SoundDlSection
    {
        Initialize    = 1,  // 起動時
        TutorialStart = 2,  // チュートリアルに入る際
        TutorialEnd   = 3,  // チュートリアル終了時

    }

    //----------------------------------------
    // AnGeR Categories
    //----------------------------------------

    public enum Element
    {
        /// <summary>
        /// 赤 is 1 and the next five count up to 黒 = 6. None is declared last but is explicitly 0,
        /// so it is the enum's default value.
        /// </summary>
        赤 = 1,
        緑,
        黄,
        青,
        白,
        黒,
        None = 0,  // 属性なし（曲の属性が無い時）
    }

    public enum Rarity
    {
        /// <summary>
        /// Each member's EnumValue string repeats its own name. Values run from 星1 = 1 to 星5 = 5.
        /// </summary>
        [EnumValue("星1")]
        星1 = 1,
        [EnumValue("星2")]
        星2,
        [EnumValue("星3")]
        星3,
        [EnumValue("星4")]
        星4,
        [EnumValue("星5")]
        星5,
    }

    public enum GrowthType
    {
        /// <summary>
        /// Each type carries a double: 早熟 = 1 holds 0.7, 普通 = 2 holds 1.0, and 晩成 = 3 holds 1.5.
        /// </summary>
        [EnumValue(0.7)]早熟 = 1,
        [EnumValue(1.0)]普通,
        [EnumValue(1.5)]晩成
    }

    /// <summary>
    /// 探偵 to 癒し are 1 to 7. 強化用キャラ restarts at 81, so 進化用キャラ is 82, お宝キャラ 83 and 能力覚醒 84, and 8 to
    /// 80 are unused.
    /// </summary>
    public enum JobType
    {
        探偵 = 1,
        怪盗,
        警察,
        バランス,
        攻撃,
        HP,
        癒し,
        強化用キャラ = 81,
        進化用キャラ,
        お宝キャラ,
        能力覚醒
    }

    public enum OpenType
    {
        /// <summary>
        /// Values are 1, 2 and 3, from ワールド down to ステージ.
        /// </summary>
        ワールド = 1,
        エリア,
        ステージ
    }

    public enum TargetSNS
    {
        /// <summary>
        /// All is 0 and so is also the default. The other members are numbered 1 to 4 explicitly.
        /// </summary>
        All = 0,
        Email = 1,
        Twitter = 2,
        Facebook = 3,
        LINE = 4,
    }


    /// <summary>
    /// クリア難易度ボーナスの種類
    /// </summary>
    public enum QuestBonusType
    {
        獲得経験値アップ = 1,
        獲得成長ポイントアップ = 2,
        キャラドロップ率アップ = 3,
        消費スタミナダウン = 4,
        イベントポイントアップ = 5,
    }

    /// <summary>
    /// ガチャの種別
    /// </summary>
    public enum GachaType
    {
        /// <summary>
        /// Implicit numbering gives 1 to 4, ending with パネルガチャ = 4.
        /// </summary>
        ノーマルガチャ = 1,
        プレミアムガチャ,
        イベントガチャ,
        パネルガチャ,
    }

    /// <summary>
    /// パネルガチャマスのステータス
    /// </summary>
    public enum PanelGachaSheetStatus
    {
        /// <summary>
        /// With no explicit values, numbering starts at 0. The trailing comments give the resulting
        /// numbers.
        /// </summary>
        スキップ不可, // 0
        スキップ可能, // 1
        終了,         // 2
    }

    /// <summary>
    /// パネルガチャのタイプ
    /// </summary>
    public enum PanelGachaSheetType
    {
        通常 = 1,
        繰り返し = 2,
    }
    
    /// <summary>
    /// イベントの種類
    /// </summary>
    public enum EventCategory
    {
        /// <summary>
        /// なし = 0 is the default; 収集 is 1 and マンション is 2.
        /// </summary>
        なし = 0,
        収集,
        マンション,
    }

    /// <summary>
    /// ガチャに使用できる 通貨 の種類
    /// </summary>
    public enum CurrencyType
    {
        /// <summary>
        /// The values jump from 2 to 10, so a cast from int cannot assume a contiguous range.
        /// </summary>
        虹の結晶 = 1,
        ガチャポイント = 2,
        ガチャ券 = 10,
    }

    /// <summary>
    /// 戦闘用音源に使用するあれこれのタイプ
    /// </summary>
    public enum BattleSongType
    {
        /// <summary>
        /// Implicit values 0, 1 and 2.
        /// </summary>
        PartyPassiveSkill,
        OverridePassiveSkillId,
        OverrideSongId,
    }

    /// <summary>
    /// 融合で使用する、成功レベル
    /// </summary>
    public enum FusionSuccessLevel
    {
        /// <summary>
        /// Each level carries a double: 1.0, 1.5 and 2.0 for values 1 to 3.
        /// </summary>
        [EnumValue(1.0)]普通 = 1,
        [EnumValue(1.5)]大成功 = 2,
        [EnumValue(2.0)]超成功 = 3,
    }

    /// <summary>
    /// バナー表示場所
    /// </summary>
    public enum BannerPlaceType
    {
        /// <summary>
        /// Implicit values 0 to 6, which makes ホームand最新情報 the default. ホームイベント下 is 6 even though it
        /// is listed after the list places.
        /// </summary>
        ホームand最新情報,
        ホーム,
        最新情報,
        ホームイベント上,
        エリア一覧,
        ステージ一覧,
        ホームイベント下,
    }

    /// <summary>
    /// アイテム枠を判別するためのenum
    /// 通常１つで問題ないが、このプロジェクトはマスターデータを再利用して、string型のキーを作って被らないようにしている。
    /// </summary>
    public enum ItemCategory
    {
        /// <summary>
        /// Each member has a name entry under ItemCategoryName and a unit entry under
        /// ItemCategoryUnit. Paired members such as 虹の結晶_無料 = 1 and 虹の結晶_有料 = 2 share both entries
        /// and differ only in number. Values run 1 to 11.
        /// </summary>
        [EnumValue(ItemCategoryName, "虹の結晶"), EnumValue(ItemCategoryUnit, "個")]
        虹の結晶_無料 = 1,
        [EnumValue(ItemCategoryName, "虹の結晶"), EnumValue(ItemCategoryUnit, "個")]
        虹の結晶_有料,
        [EnumValue(ItemCategoryName, "キャラクター"), EnumValue(ItemCategoryUnit, "体")]
        キャラクター,
        [EnumValue(ItemCategoryName, "成長P"), EnumValue(ItemCategoryUnit, "P")]
        成長P,
        [EnumValue(ItemCategoryName, "経験値"), EnumValue(ItemCategoryUnit, "EXP")]
        ユーザー経験値,
        [EnumValue(ItemCategoryName, "フレンド枠"), EnumValue(ItemCategoryUnit, "人")]
        フレンド枠_無料,
        [EnumValue(ItemCategoryName, "フレンド枠"), EnumValue(ItemCategoryUnit, "人")]
        フレンド枠_有料,
        [EnumValue(ItemCategoryName, "キャラクター枠"), EnumValue(ItemCategoryUnit, "人")]
        キャラクター枠_無料,
        [EnumValue(ItemCategoryName, "キャラクター枠"), EnumValue(ItemCategoryUnit, "人")]
        キャラクター枠_有料,
        [EnumValue(ItemCategoryName, "フレンドP"), EnumValue(ItemCategoryUnit, "P")]
        ガチャP,
        [EnumValue(ItemCategoryName, "歌スキル"), EnumValue(ItemCategoryUnit, "")]
        パッシブスキル,
    }

    /// <summary>
    /// 敵に使用するあれこれのタイプ
    /// </summary>
    public enum EnemySkillType
    {
        /// <summary>
        /// Implicit values: 通常スキル is 0 and 先制スキル is 1.
        /// </summary>
        通常スキル,
        先制スキル,
    }

    /// <summary>
    /// キャラクターのオーラ
    /// </summary>
    public enum CharacterAuraType
    {
        /// <summary>
        /// None = 0 is the default aura.
        /// </summary>
        None,
        DarkAura,
    }

    //----------------------------------------
    // SecurityClass用
    //----------------------------------------

    //暗号化方式
    public enum SecurityType
    {
        /// <summary>
        /// One member per stored value type; the values are 0 to 2.
        /// </summary>
        Type_int,
        Type_float,
        Type_string,
    }

    //暗号化Key + PW
    public enum SecurityLock
    {
        /// <summary>
        /// Each member holds two strings, one keyed by SecurityLock_Key and one by
        /// SecurityLock_PassWord.
        /// </summary>
        [EnumValue(SecurityLock_Key, "YOUR_UUID_KEY"), EnumValue(SecurityLock_PassWord, "YOUR_UUID_PASSWORD")]   UUID,
        [EnumValue(SecurityLock_Key, "YOUR_GAMEID_KEY"), EnumValue(SecurityLock_PassWord, "YOUR_GAMEID_PASSWORD")]   GameID,
    }

    //----------------------------------------
    // AssetBundle DL用 共通定数
    //----------------------------------------
    public enum AssetBundleDownloadMode
    {
        /// <summary>
        /// Implicit values: 0 for all at once, 1 for priority order, 2 for on demand.
        /// </summary>
        AllDownloadMode,   //一括
        PriorityMode,      //優先順
        OnDemandMode,      //オンデマンド
    }

    // パネルの描画順（UIManager.Insertの深度）
    public enum DrawOrder
    {
        /// <summary>
        /// The only member. Its depth of 99 is shared with the other calls the comment mentions.
        /// </summary>
        NaviDescription = 99,  // キャラ詳細、他の呼び出しと同じ深度
    }

    //-------------------------------------------------------
    // 文強用
    //-------------------------------------------------------
    // 接続先と、リクエスト送るパラメータ
    //-------------------------------------------------------

    public const string SecurityLock_Key      = "Key";      //EnumでExtension作る際に、使う変数。
    /// <summary>
    /// These four strings are the first arguments of the two-argument EnumValue attributes above.
    /// SecurityLock uses the first two and ItemCategory the last two, so each member's entries have
    /// distinct keys.
    /// </summary>
    public const string SecurityLock_PassWord = "PassWord"; //EnumでExtension作る際に、使う変数。
    public const string ItemCategoryName      = "ItemName"; //EnumでExtension作る際に、使う変数。
    public const string ItemCategoryUnit      = "Unit";     //EnumでExtension作る際に、使う変数。

    /// <summary>
    /// Six hex digits with no leading '#'.
    /// </summary>
    public const string ColorCodeItem = "ffed1f";      //通常アイテムを表示する際のカラー
    public const string BonusDefaultColor = "7e512b";  //ボーナスで使用する既定の色
    
    //----------------------------------------
    // サーバとHTTP通信を行う場合、双方の要求を満たす事が要求される
    //----------------------------------------
    public const int ConnectionTimeOutSecond = 45;         //接続のタイムアウト秒数

    // 勇者合成用
    public const float HPMax		= 4000.0f;	// サーバから現在受け取ってる最大値
	/// <summary>
	/// Because these caps are floats, dividing a stat by one gives a fraction without integer
	/// truncation. For example, 1000 / AttackMax = 0.5.
	/// </summary>
	public const float AttackMax	= 2000.0f;	// サーバから現在受け取ってる最大値
	public const float HealMax		= 1000.0f;	// サーバから現在受け取ってる最大値

    // 特殊クエストの固定ワールドID
    public const int WorldIdForSpecialQuest = 999;

    // マンションクエストの固定ワールドID
    public const int WorldIdForMansionQuest = 1000;

    //ゲーム用リクエストパラメータ定義
    //イメージレビジョン
    public const string ImageRevisionRequestParam = "_rev";

    //ゲームID
    public const string GameIdRequestParam        = "_gmd";         //ゲームIDのリクエストパラメータ名

    //デバイスタイプ
    public const string DeviceTypeRequestParam = "dt";         

    //お知らせID
    public const string NewsIdRequestParam = "nid";         

    //ガチャID
    public const string GachaIdRequestParam = "gid";         

    //ガチャ選択ID
    public const string GachaSelectIdRequestParam = "sid";         

    // アイテム付与タイプ
    public const string RewardTypeRequestParam = "rwtype";

    // ランキングのタイプ
    public const string RankingTypeRequestParam = "rktype";

    //セキュアコード
    public const string SecureCodeRequestParam    = "sc";

    //==================================================
    // Platform　DownLoad/Upload　共通デバッグ時間格納キー
    //==================================================
    public const string DebugTimePlayerPrefName = "TimeDebug";

}
