using System.Linq;
using GameServer;
using Tests.Jobs;
using Tests.Rules;
using UnityEngine;
using Xunit;
using static Tests.Server.SceneParts;
using static Tests.Fields;

namespace Tests.Server
{
	public class TutorialTests : JobTest
	{
		// Tutorial: the name entry enables Enter once a name is typed and the terms are
		// accepted; Enter sends inituser with the nickname, loads the user and the masters and
		// starts story 1, which leads to the tutorial gacha.
		[Fact]
		public void Tutorial_NameEntrySetsNicknameAndStartsFirstStory()
		{
			UserState user = SignUp();
			UIInput name;
			UIToggle policy;
			GameObject enter;
			InputNamePanelManager panel = InputNamePanel(out name, out policy, out enter);
			EngineHost.RunFrame();
			panel.Init(false);
			Assert.False(enter.GetComponent<BoxCollider>().enabled);

			name.value = "Mika";
			policy.value = true;
			panel.CheckEnter();
			Assert.True(enter.GetComponent<BoxCollider>().enabled);
			enter.SendMessage("OnClick");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "StoryScene"));

			Assert.Equal("Mika", (string)user.UserBase["NickName"]);
			Assert.Equal("Mika", System.masterData.UserBase.NickName);
			Assert.NotNull(System.masterData.CharacterMaster);
			Assert.Equal(1, System.selectStoryId);
			Assert.Equal(StorySceneController.Next.TutorialGacha, System.storyNext);
		}

		// Tutorial: the tutorial gacha, queued as StoryMainPanelManager does at the end of
		// story 1, adds one of the first gacha's featured characters for free, and the refreshed
		// characters hold it.
		[Fact]
		public void Tutorial_GachaAddsCharacterForFree()
		{
			UserState user = SignUp();
			int before = user.EquipCharacters.Count;
			UserinfoConnection info = new UserinfoConnection();

			Assert.True(Execute(new TutorialConnection().GetActionListenerGachaexecute(), info.GetActionListenerUserEquipCharacterData()));

			Assert.Equal(before + 1, user.EquipCharacters.Count);
			Assert.Equal(10, user.Crystals);
			long equipId = System.GachaResult.GachaResults.Single().EquipId;
			// Data/gachas.json: gacha 1 features characters 1004 and 1001.
			Assert.Contains(System.masterData.UserEquipCharacter.Single(x => x.EquipId == equipId).CharacterId, new[] { 1004, 1001 });
		}

		// Tutorial: from the tutorial gacha to home. The end of story 1 draws the tutorial
		// gacha; after its animation the result's OK starts story 2, whose end leads through
		// BattleTutorialScene (helpers, party in use, the tutorial quest) to the battle, which reads
		// its waves and spends no stamina. The won battle goes to story 3, whose end leads
		// to TutorialEndScene: the server ends the tutorial and home comes next.
		[Fact]
		public void Tutorial_FromTheGachaThroughTheBattleToHome()
		{
			UserState user = SignUp();
			DownloadArt();
			// What the name entry sends and loads (InputNamePanelManager).
			MasterConnection masters = new MasterConnection();
			Load(new TutorialConnection().GetActionListenerInituser("Mika"), new UserinfoConnection().GetActionListenerUserBaseData(), masters.GetActionListenerCharacterMaster(), masters.GetActionListenerFinishBlowMaster(),
				masters.GetActionListenerSkillMaster(), masters.GetActionListenerSongMaster(), masters.GetActionListenerAnimationSetMaster(), masters.GetActionListenerPassiveSkillMaster());
			Menu();
			int stamina = (int)user.UserBase["Stamina"];
			GachaGetChactersPanelManager results = null;
			SceneContent("GachaResultScene", ui => results = ResultsPanel(ui));
			// The story panel's end (StoryMainPanelManager.EndAction, run when a story fades out).
			StoryMainPanelManager story = Build<StoryMainPanelManager>(null, UIConst.PANEL_STORY_MAIN);
			story.gameObject.SetActive(true);

			System.storyNext = StorySceneController.Next.TutorialGacha;
			story.EndAction();
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "NormalGachaAnimationScene"));
			new GameObject("GachaAnimation").AddComponent<GachaAnimationEnd>().SendMessage("GoToGachaResult");
			Assert.True(RunUntil(() => results != null && Get<GameObject>(results, "okButton").activeSelf));
			Assert.Equal(string.Format("1 drawn, {0} new", System.GachaResult.GachaResults.Count(x => x.IsNew)), Text(results, "naviMessageLabel"));
			Press(results, Get<GameObject>(results, "okButton"));
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "StoryScene"));
			Assert.Equal(2, System.selectStoryId);

			story.EndAction();
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "GameScene"));
			Assert.Equal(-999999, System.selectStage.StageId);
			Assert.Equal((int)new GameData(GameData.DefaultFolder).Rows("guests")[0]["GameId"], System.selectButtleGuestId);
			Assert.Equal(System.masterData.GetActivePartyBase().PartyId, System.party_id);
			Assert.Equal(StorySceneController.Next.TutorialEnd, System.storyNext);
			GameplayController gameplay;
			BattleSystemManager manager = Battle(out gameplay);
			Assert.True(RunUntil(() => manager.CharacterDatas != null));
			Assert.Equal(System.masterData.QuestStart.WaveInfo.Length, manager.WaveEnemyEntityDatas.Length);
			Assert.Equal(stamina, (int)user.UserBase["Stamina"]);

			// The won battle (WinAnim, as InitBgm starts it): the leader and the win panel the scene holds.
			Register<WinPanelManagerUI>(Singleton<SceneManager>.Instance.GetSceneController<GameSceneController>().sceneUI, "UI_Panel_Win").lenghtAnimation = 0f;
			DeckGroupManager deck = BattleObjects.NewDeck();
			deck.formationController.orderedFormation.Add(new FormationPoint(0, BattleObjects.NewEntity("Leader", manager.CharacterDatas[0])));
			gameplay.StartCoroutine("WinAnim");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "StoryScene"));
			Assert.Equal((int)TutorialStartSceneController.StoryID.Last, System.selectStoryId);
			Assert.True(RunUntil(() => System.masterData.StoryData.StoryTalkMaster[0].StoryId == 3));
			story.EndAction();
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "HomeScene"));
			Assert.Equal(999, (int)user.UserBase["TutorialStatus"]);
			Assert.False(System.masterData.UserBase.IsTutorialUser());
		}

		/// <summary>
		/// The draw's result list as GachaResultScene holds it: one icon whose normal and new
		/// variants each hold the four rarity letters (an animation and the icon texture).
		/// </summary>
		static GachaGetChactersPanelManager ResultsPanel(UIManager ui)
		{
			GachaGetChactersPanelManager panel = Register<GachaGetChactersPanelManager>(ui, "UI_Panel_GachaGetChacters");
			Set(panel, "okButton", Child(panel.gameObject, "Button_OK"));
			CharacterIconLetter icon = Build<CharacterIconLetter>(panel.gameObject, "Icon");
			foreach (string variant in new[] { "normalObject", "newObject" })
			{
				for (int i = 1; i <= 4; i++)
				{
					GameObject letter = Child(Get<GameObject>(icon, variant), "Letter_" + i);
					letter.AddComponent<Animation>();
					letter.AddComponent<AnimationControllerBasic>();
					Child<UITexture>(letter, "CharaIcon_Sprite");
				}
			}
			icon.gameObject.SetActive(true);
			Set(panel, "charaIcons", new[] { icon });
			return panel;
		}

		/// <summary>
		/// The name entry panel as TutorialStartScene holds it: name and invitation inputs, the terms
		/// toggle and the Enter button with its ButtonActiveController.
		/// </summary>
		static InputNamePanelManager InputNamePanel(out UIInput name, out UIToggle policy, out GameObject enter)
		{
			GameObject root = new GameObject("UI_Panel_InputName");
			root.SetActive(false);
			root.AddComponent<UIPanel>();
			InputNamePanelManager panel = root.AddComponent<InputNamePanelManager>();
			name = Child<UIInput>(root, "Input_Name");
			policy = Child<UIToggle>(root, "Toggle_Policy");
			UIWidgetActionButton button = Child<UIWidgetActionButton>(root, "Button_Enter");
			button.muted = true;
			enter = button.gameObject;
			enter.AddComponent<BoxCollider>();
			enter.AddComponent<UISprite>();
			enter.AddComponent<UILabel>();
			Set(panel, "nameInput", name);
			Set(panel, "policyToggle", policy);
			Set(panel, "invitationInput", Child<UIInput>(root, "Input_Invitation"));
			Set(panel, "backGroundSprite", Child<UISprite>(root, "Sprite_Background"));
			Set(panel, "enterButtonController", enter.AddComponent<ButtonActiveController>());
			root.SetActive(true);
			return panel;
		}
	}
}
