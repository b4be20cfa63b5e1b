/*
 * Gathers scene names as string constants, grouped by area: base and menus, title and home, gacha,
 * quest and battle, animations, results, shop, social screens, story, tutorial and debug scenes.
 * Because they are const, each value is copied into its callers at compile time, so changing a
 * value means recompiling those callers. No state or logic lives here.
 */
using UnityEngine;

public class SceneName
{
    public const string BASE_SCENE = "BaseScene";
    public const string GLOBAL_MENU_SCENE = "GlobalMenuScene";
    

    public const string TITLE_SCENE = "TitleScene";
    public const string HOME_SCENE = "HomeScene";
    public const string SPLASH_SCENE = "SplashScene";

    public const string GACHA_SCENE = "GachaScene";
    public const string NORMAL_GACHA_SCENE = "NormalGachaAnimationScene";
    public const string GACHA_RESULT_SCENE = "GachaResultScene";
    public const string PREMIUM_GACHA_SCENE = "PremiumGachaAnimationScene";

    public const string QUEST_SCENE = "QuestScene";
    public const string GAME_SCENE = "GameScene";
    public const string PARTY_SCENE = "PartyScene";

    public const string FUSION_ANIMATION_SCENE = "FusionAnimationScene";
    public const string EVOLUTION_ANIMATION_SCENE = "EvolutionAnimationScene";
    public const string ANIMATION_RESULT_SCENE = "AnimationResultScene";

    public const string RESULT_SCENE = "ResultScene";

	public const string SHOP_SCENE = "ShopScene";

    public const string FRIEND_SCENE = "FriendScene";
	public const string GIFT_SCENE = "GiftScene";
    public const string MENU_SCENE = "MenuScene";
    /// <summary>
    /// The identifier reads ACHIVE while its value is ArchiveCharacterScene, so search by the
    /// string when tracing uses.
    /// </summary>
    public const string ACHIVE_CHARACTER_SCENE = "ArchiveCharacterScene";

    public const string STORY_SCENE = "StoryScene";

    public const string TUTORIAL_START_SCENE = "TutorialStartScene";
    public const string BATTLE_TUTORIAL_SCENE = "BattleTutorialScene";
    public const string TUTORIAL_END_SCENE = "TutorialEndScene";

    public const string SOUND_TEST_SCENE = "SoundTestScene";
    public const string USER_AGENT_INFOMATION_SCENE = "UserAgentInfomationScene";
    public const string TIME_DEBUG_SCENE = "TimeDebugScene";
	/// <summary>
	/// These two constants are named TEST, but their values end in DebugScene.
	/// </summary>
	public const string CHARACTER_TEST_SCENE = "CharacterDebugScene";
  	public const string EFFECT_TEST_SCENE = "EffectDebugScene";
	public const string CACHING_DEBUG_SCENE = "CachingDebugScene";
}
