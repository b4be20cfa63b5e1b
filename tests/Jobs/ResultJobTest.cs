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
		// Job 8: ResultScene sends /quest/clear, and the result counter reads the QuestClearViewModel
		// into the rank-up panel, then the reward item, then back to the quest scene it names.
		[Fact]
		public void Result_ClearShowsRankUpThenRewardThenQuest()
		{
			UserState user = SignUp();
			DataCheck check = new DataCheck();
			Load(check.GetMastersActionListenerQuest());
			Load(check.GetMastersActionListenerEquip());
			Load(new UserinfoConnection().GetActionListenerUserBaseData(), new QuestConnection().GetActionListenerGetGuestUsers());
			Menu();
			// The base scene's download overlay with its labels (the result preloads its bundles).
			Wire(Singleton<DownloadController>.Instance);

			// Stage 10101 started as QuestStartingPanelManager leaves it (its kpi reset), by a
			// player 50 exp into rank 1.
			user.UserBase["UserExp"] = 50;
			System.selectStage = System.masterData.UserQuest.First(x => x.StageId == 10101);
			System.selectButtleGuestId = 200000003;
			Load(new QuestConnection().GetActionListenerQuestStart(10101, 1, 200000003, 9003));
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
			ResultRankUpPanelManager rankUp = Register<ResultRankUpPanelManager>(scene.sceneUI, "UI_Panel_ResultRankUp");
			Set(rankUp, "animationController", Animated(rankUp));
			ResultGetItemPanelManager item = Register<ResultGetItemPanelManager>(scene.sceneUI, "UI_Panel_ResultGetItem");
			Set(item, "animationController", Animated(item));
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

			// Nothing more to show and no end story: the quest scene opens where the clear says
			// (OpenType 3 = stage, OpenId = area 101).
			Press(counter, "Button_Next");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "QuestScene"));
			Assert.Equal(QuestSceneController.PanelType.Stage, System.openQuestPanelType);
			Assert.Equal(101, System.openQuestPanelId);
			Assert.True((bool)user.Quests.First(x => (int)x["StageId"] == 10101)["IsClear"]);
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
