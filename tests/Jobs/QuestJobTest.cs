using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using static Tests.Fields;

namespace Tests.Jobs
{
	public class QuestJobTest : JobTest
	{
		const string NoStaminaText = "体力が足りません\nショップで回復しますか？";

		// A stage with stamina enough loads the helpers, a helper is taken along, and
		// /quest/queststart becomes the battle: GameplayController preloads its art, spends the
		// stage's stamina and reads the waves, enemies and party (BattleSystemManager.FetchData).
		[Fact]
		public void Quest_StageHelperAndStartBecomeBattleData()
		{
			UserState user = SignUp();
			DownloadArt();
			UIManager questUI = LoadQuestData(user, 20);

			StagePanelManager stagePanel = TapStage(questUI, 10102);
			Assert.True(RunUntil(() => System.selectStage != null));
			Assert.Equal(10102, System.selectStage.StageId);
			Assert.Equal(new[] { 200000003, 200000004 }, System.masterData.QuestGuestUsers.QuestGuestUser.Select(x => x.GameId));

			// The helper's row in the guest list.
			GuestSelectPanelManager guestPanel = Active(Build<GuestSelectPanelManager>(questUI.gameObject, "UI_Panel_GuestSelect"), questUI);
			ButtonGuest row = Build<ButtonGuest>(guestPanel.gameObject, "Guest");
			row.characterIcon = Build<CharacterIconBase>(row.gameObject, "Icon");
			row.Init(System.masterData.QuestGuestUsers.QuestGuestUser[0], SortWindow.SortType.BookNumber, System.masterData.QuestStageMaster.First(x => x.StageId == 10102));
			row.gameObject.SetActive(true);
			Press(guestPanel, row.gameObject);
			Assert.Equal(200000003, System.selectButtleGuestId);

			// Departure with party 1, the deck ButtonPartyChange.Init picks from the party in use.
			QuestStartingPanelManager startPanel = Build<QuestStartingPanelManager>(questUI.gameObject, "UI_Panel_QuestStarting");
			startPanel.buttonPartyChange = Build<ButtonPartyChange3D>(startPanel.gameObject, "Deck");
			Set(startPanel.buttonPartyChange, "deckID", 1);
			Active(startPanel, questUI);
			Press(startPanel, "Button_Start");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "GameScene"));

			QuestStartViewModel start = System.masterData.QuestStart;
			Assert.Equal(10102, user.QuestStarts[start.QuestStartId]);
			Assert.Equal(1, System.party_id);

			// GameplayController's Start preloads the party's, helper's, enemies' and backgrounds'
			// bundles (cached by the title's download); Init hides the cover and sends the stamina
			// consumption, whose success runs FetchData.
			BattleSystemManager manager = Battle(out _);
			Assert.True(RunUntil(() => manager.WaveEnemyEntityDatas != null));
			// Stage 10102 costs 5 of the 20 stamina.
			Assert.Equal(15, (int)user.UserBase["Stamina"]);
			// Stage 10102: wave 1 places monsters 2, 2 and 1, wave 2 the boss 3 (Data/stagecontents.json).
			Assert.Equal(new long[] { 2, 2, 1 }, manager.WaveEnemyEntityDatas[0].Select(x => x.primary_key));
			Assert.Equal(new[] { 1, 2, 3 }, manager.WaveEnemyEntityDatas[0].Select(x => x.PositionId));
			Assert.Equal(new[] { 250, 250, 300 }, manager.WaveEnemyEntityDatas[0].Select(x => x.hp));
			// Monster 2 has no skill group; monster 1's group opens with a first-attack skill.
			Assert.Equal(new[] { false, false, true }, manager.WaveEnemyEntityDatas[0].Select(x => x.enemy_first_attack));
			EntityData boss = Assert.Single(manager.WaveEnemyEntityDatas[1]);
			Assert.Equal(1200, boss.hp);
			Assert.Equal(9002, boss.character_id);
			Assert.Equal(40, boss.Exp);
			Assert.Equal(3, manager.continue_count);
			// Party 1 (equip 101-104) and the helper's character 9003 last; its hp 900 raised by the
			// party's song, passive skill 33001 (hp x120%), which SmartInit applies next.
			Assert.Equal(new long[] { 101, 102, 103, 104, 9003 }, manager.CharacterDatas.Select(x => x.primary_key));
			Assert.Equal(1080, manager.CharacterDatas[4].hp);
		}

		// Rule: the stage tap compares the footer's stamina with the stage's Stamina; less shows the
		// shop dialog and sends nothing, as much goes on to the helpers.
		[Theory]
		[InlineData(4, true)]
		[InlineData(5, false)]
		public void Quest_StageNeedsTheFootersStamina(int stamina, bool refused)
		{
			UserState user = SignUp();
			UIManager questUI = LoadQuestData(user, stamina);
			SimplePanelManager dialog = Register<SimplePanelManager>(SceneController.sharedUI, "UI_Panel_Simple");

			TapStage(questUI, 10102);
			RunUntil(() => System.masterData.QuestGuestUsers != null, 300);

			Assert.Equal(refused, dialog.isActive);
			Assert.Equal(refused, System.masterData.QuestGuestUsers == null);
			if (refused)
			{
				Assert.Equal(NoStaminaText, Text(dialog, "messageLabel"));
			}
		}

		/// <summary>
		/// The quest scene's data as HomeSceneController and the quest DataCheck load it, with the
		/// server's stamina set first, and the global menu's footer showing it. Returns the quest
		/// scene's UI.
		/// </summary>
		UIManager LoadQuestData(UserState user, int stamina)
		{
			user.UserBase["Stamina"] = stamina;
			DataCheck check = new DataCheck();
			Load(check.GetMastersActionListenerQuest());
			Load(check.GetMastersActionListenerEquip());
			Load(new MasterConnection().GetActionListenerGameStandardMaster(), new UserinfoConnection().GetActionListenerUserBaseData(), new FriendConnection().GetActionListenerGetUserFriends());

			GlobalMenuSceneController menu = Menu();
			EngineHost.RunFrame();
			Assert.Equal(stamina, menu.footerPanel.dispStamina);
			return Scene<QuestSceneController>("QuestScene").sceneUI;
		}

		/// <summary>
		/// Taps the stage's row (ButtonStage) on the stage panel.
		/// </summary>
		StagePanelManager TapStage(UIManager questUI, int stageId)
		{
			StagePanelManager panel = Active(Build<StagePanelManager>(questUI.gameObject, "UI_Panel_Stage"), questUI);
			ButtonStage row = Build<ButtonStage>(panel.gameObject, "Stage");
			row.Init(System.masterData.QuestStageMaster.First(x => x.StageId == stageId));
			row.gameObject.SetActive(true);
			Press(panel, row.gameObject);
			return panel;
		}

		/// <summary>
		/// A panel shown in the scene UI, as UIManager.Init and a push leave it.
		/// </summary>
		static T Active<T>(T panel, UIManager ui) where T : UIPanelManager
		{
			panel.sceneUI = ui;
			panel.gameObject.SetActive(true);
			return panel;
		}
	}
}
