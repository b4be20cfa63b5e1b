using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Zenrilin.Core.ViewModel.Quest;
using static Tests.Fields;

namespace Tests.Jobs
{
	public class ResultJobTest : JobTest
	{
		// ResultScene sends /quest/clear, and the result counter reads the QuestClearViewModel
		// into the rank-up panel, then the reward item, then the friend request for the helper (a
		// guest, not a friend), whose request leads back to the quest scene the clear names.
		[Fact]
		public void Result_ClearShowsRankUpThenRewardThenQuest()
		{
			UserState user = SignUp();
			// Stage 10101 played by a player 50 exp into rank 1.
			user.UserBase["UserExp"] = 50;
			ResultCounterPanelManager counter = Result(10101, 200000003);
			ResultRankUpPanelManager rankUp = Register<ResultRankUpPanelManager>(counter.sceneUI, "UI_Panel_ResultRankUp");
			Set(rankUp, "animationController", Animated(rankUp));
			ResultGetItemPanelManager item = Register<ResultGetItemPanelManager>(counter.sceneUI, "UI_Panel_ResultGetItem");
			Set(item, "animationController", Animated(item));
			ResultFriendRequestPanelManager request = FriendRequestPanel(counter);
			GameObject next = counter.transform.Find("nextButton").gameObject;

			Singleton<SceneManager>.Instance.ChangeScene("ResultScene");

			// 50 + 60 exp takes rank 1 (0-100) to rank 2; the counters end in the rank-up panel.
			Assert.True(RunUntil(() => rankUp.isActive && next.activeSelf));
			Assert.Equal(2, (int)user.UserBase["UserRank"]);
			Assert.Equal(2, System.masterData.UserBase.UserRank);
			Assert.Equal(3000 + 200 + 100, System.masterData.UserBase.GrowthPoint);
			Assert.Equal("「Station Square 1」", Text(counter, "stageNameLabel"));
			Assert.Equal("001", Text(rankUp, "beforeRankLabel"));
			Assert.Equal("002", Text(rankUp, "afterRankLabel"));

			// The stage's reward: 100 growth points (category 4), its name in the stage's own format.
			Press(counter, "Button_Next");
			Assert.True(RunUntil(() => item.isActive && !rankUp.isActive && next.activeSelf));
			Assert.Equal("You got [ffed1f]成長P×100P[ffffff]!", Text(item, "messageLabel"));

			// The helper Sora is offered; the request reaches the server. Nothing more to show and no
			// end story: the quest scene opens where the clear says (OpenType 3 = stage, OpenId = area 101).
			Press(counter, "Button_Next");
			Assert.True(RunUntil(() => request.isActive));
			Assert.Equal("Sora", Text(request, "userNameLabel"));
			Press(request, "Button_Request");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "QuestScene"));
			Assert.Equal(new[] { 200000003 }, user.SentRequests);
			Assert.Equal(QuestSceneController.PanelType.Stage, System.openQuestPanelType);
			Assert.Equal(101, System.openQuestPanelId);
			Assert.True((bool)user.Quests.First(x => (int)x["StageId"] == 10101)["IsClear"]);
		}

		// Stage 10102's first monster drops a character of rarity 5 and its third 50 bonus growth
		// points (Data/stagecontents.json): the clear adds the only rarity-5 character, new to the
		// player, and the bonus to the stage's growth points.
		[Fact]
		public void Result_DropsAddACharacterAndBonusGrowthPoints()
		{
			SignUp();
			ResultCounterPanelManager counter = Result(10102, 200000003);
			Singleton<SceneManager>.Instance.ChangeScene("ResultScene");

			Assert.True(RunUntil(() => Counted(counter)));
			DropCharacterViewModel drop = Assert.Single(System.masterData.QuestClear.DropCharacters);
			Assert.True(drop.IsNew);
			Assert.Equal(1005, System.masterData.UserEquipCharacter.Single(x => x.EquipId == drop.EquipId).CharacterId);
			Assert.Equal(250 + 50, System.masterData.QuestClear.GetGrowthPoint);
			Assert.Equal(3000 + 250 + 50, System.masterData.UserBase.GrowthPoint);
		}

		// The special stage 9990101 (world 999, the collection event's world): its two monsters drop
		// 3 clues each. A new player reaches 6, short of the first reward's 10; the result's event
		// panel shows the clues, the next reward and the new total.
		[Fact]
		public void Result_CollectionEventClearShowsTheCluesAndTheNewTotal()
		{
			SignUp();
			ResultEventCollectionPanelManagerUI panel = EventPanel(9990101, 200000003);

			Assert.Equal("Clue", Text(panel, "getItemName"));
			UITexture icon = panel.transform.Find("getItemTexture").GetComponent<UITexture>();
			Assert.True(RunUntil(() => icon.mainTexture != null));
			Assert.Equal("Item_Event_1", icon.mainTexture.name);
			Assert.Equal("6", Text(panel, "getPointLabel"));
			Assert.Equal("10 clues", Text(panel, "rewardNextTitleLabel"));
			Assert.Equal("10", Text(panel, "rewardNextPointLabel"));
			Assert.Equal("Clues collected", Text(panel, "rewardNowLabel"));
			Assert.Equal("6", Text(panel, "rewardNowPointLabel"));
			// The reward, one crystal, is not given yet.
			Assert.Equal(10, System.masterData.UserBase.CrystalFreeNum);
		}

		// The mansion stage 10000101 (world 1000, event 2), played with a friend as helper: its
		// monster drops 4 points, the first floor's, whose 500 growth points are given; the panel
		// shows the new points as a record and the next floor. No friend request is offered. Past
		// the last floor the reward block stays hidden.
		[Fact]
		public void Result_MansionClearShowsTheNewPointsAndFloors()
		{
			UserState user = SignUp();
			ResultEventCollectionPanelManagerUI panel = EventPanel(10000101, 200000001);
			ResultFriendRequestPanelManager request = FriendRequestPanel(panel);
			ResultCounterPanelManager counter = panel.sceneUI.Find<ResultCounterPanelManager>();

			Assert.Equal("Mansion points", Text(panel, "getItemGetLabel"));
			Assert.Equal("4", Text(panel, "getMansionPointLabel"));
			Assert.True(panel.transform.Find("newMansionRecordAnim").gameObject.activeSelf);
			Assert.Equal("2F", Text(panel, "rewardMansionTitleLable"));
			Assert.Equal("2F", Text(panel, "rewardMansionFloorLable"));
			Assert.Equal(3000 + 100 + 500, System.masterData.UserBase.GrowthPoint);

			Press(counter, "Button_Next");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "QuestScene"));
			Assert.False(System.masterData.QuestClear.CanSubmitFriendRequest);
			Assert.False(request.isActive);
			Assert.Empty(user.SentRequests);

			// A player at 7 passes the last floor (2F, at 8): its crystal is given, no reward is
			// left to show, and Next still reaches the quest scene.
			user.EventPoints[2] = 7;
			Load(new QuestConnection().GetActionListenerQuestStart(10000101, 1, 200000001, 9003));
			System.masterData.UserQuestKpiViewModel = new UserQuestKpiViewModel();
			Singleton<BattleDataMining>.Instance.Reset();
			Singleton<SceneManager>.Instance.ChangeScene("ResultScene");
			// The scene kept from the first clear is enabled again; its counter panel is pushed anew.
			Assert.True(RunUntil(() => counter.isActive && Counted(counter)));
			Press(counter, "Button_Next");
			Assert.True(RunUntil(() => panel.isActive && counter.transform.Find("nextButton").gameObject.activeSelf));
			Assert.Equal("11", Text(panel, "getMansionPointLabel"));
			Assert.Equal(10 + 1, System.masterData.UserBase.CrystalFreeNum);
			Assert.False(panel.transform.Find("mansionPoint").gameObject.activeSelf);
			Press(counter, "Button_Next");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "QuestScene"));
		}

		/// <summary>
		/// The result scene of the stage, started as QuestStartingPanelManager leaves it (its kpi
		/// reset) with the title's art downloaded, the quest and equip masters, the user base and
		/// the friends and helpers loaded, and its counter panel registered as the scene holds it. Returns the
		/// counter.
		/// </summary>
		static ResultCounterPanelManager Result(int stageId, int guestGameId)
		{
			DownloadArt();
			DataCheck check = new DataCheck();
			Load(check.GetMastersActionListenerQuest());
			Load(check.GetMastersActionListenerEquip());
			Load(new UserinfoConnection().GetActionListenerUserBaseData(), new FriendConnection().GetActionListenerGetUserFriends(), new QuestConnection().GetActionListenerGetGuestUsers());
			Menu();
			// The base scene's download overlay with its labels (the result preloads its bundles).
			Wire(Singleton<DownloadController>.Instance);

			System.selectStage = System.masterData.UserQuest.First(x => x.StageId == stageId);
			System.selectButtleGuestId = guestGameId;
			Load(new QuestConnection().GetActionListenerQuestStart(stageId, 1, guestGameId, 9003));
			System.masterData.UserQuestKpiViewModel = new UserQuestKpiViewModel();
			Singleton<BattleDataMining>.Instance.Reset();

			ResultSceneController scene = Scene<ResultSceneController>("ResultScene");
			Wire(scene);
			ResultCounterPanelManager counter = Register<ResultCounterPanelManager>(scene.sceneUI, "UI_Panel_ResultCounter");
			foreach (string field in new[] { "getGrowthPointLabel", "getExpPointLabel", "getComboPointLabel", "getDamegePointLabel" })
			{
				Set(counter, field, Counter(counter.gameObject, field));
			}
			UserExpGauge gauge = Build<UserExpGauge>(counter.gameObject, "expGauge");
			Set(gauge, "expCounter", Counter(gauge.gameObject, "expCounter"));
			gauge.gameObject.SetActive(true);
			Set(counter, "expGauge", gauge);
			return counter;
		}

		/// <summary>
		/// The clear of an event stage with no rank-up and no reward item: the counters end, and
		/// Next shows the event panel, registered as the scene holds it. Returns the panel.
		/// </summary>
		static ResultEventCollectionPanelManagerUI EventPanel(int stageId, int guestGameId)
		{
			ResultCounterPanelManager counter = Result(stageId, guestGameId);
			ResultEventCollectionPanelManagerUI panel = Register<ResultEventCollectionPanelManagerUI>(counter.sceneUI, "UI_Panel_ResultEventCollection");
			Singleton<SceneManager>.Instance.ChangeScene("ResultScene");
			Assert.True(RunUntil(() => Counted(counter)));
			Press(counter, "Button_Next");
			Assert.True(RunUntil(() => panel.isActive && counter.transform.Find("nextButton").gameObject.activeSelf));
			return panel;
		}

		/// <summary>
		/// The result scene's friend request panel with its character status.
		/// </summary>
		static ResultFriendRequestPanelManager FriendRequestPanel(UIPanelManager scenePanel)
		{
			ResultFriendRequestPanelManager request = Register<ResultFriendRequestPanelManager>(scenePanel.sceneUI, "UI_Panel_ResultFriendRequest");
			Set(request, "characterStatusInfo", Build<CharacterStatusInfo>(request.gameObject, "characterStatusInfo"));
			return request;
		}

		/// <summary>
		/// Whether the counters have ended (GetExpPointComplete): skip hidden, Next shown.
		/// </summary>
		static bool Counted(ResultCounterPanelManager counter)
		{
			return !counter.transform.Find("skipButton").gameObject.activeSelf && counter.transform.Find("nextButton").gameObject.activeSelf;
		}

		static CounterUILabel Counter(GameObject parent, string name)
		{
			CounterUILabel counter = Build<CounterUILabel>(parent, name);
			counter.gameObject.SetActive(true);
			return counter;
		}

		/// <summary>
		/// The panel's AnimationControllerBasic with the legacy Animation it plays.
		/// </summary>
		static AnimationControllerBasic Animated(UIPanelManager panel)
		{
			AnimationControllerBasic controller = Build<AnimationControllerBasic>(panel.gameObject, "Animation");
			controller.gameObject.AddComponent<Animation>();
			controller.gameObject.SetActive(true);
			return controller;
		}
	}
}
