using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Zenrilin.Core.ViewModel.Quest;

namespace Tests.Jobs
{
	public class ResultJobTest : JobTest
	{
		// Job 8: ResultScene sends /quest/clear, and the result counter reads the QuestClearViewModel
		// into the rank-up panel, then one reward item, then the stage's end story.
		[Fact]
		public void Result_ClearShowsRankUpThenRewardThenEndStory()
		{
			UserState user = SignUp();
			DataCheck check = new DataCheck();
			Load(check.GetMastersActionListenerQuest());
			Load(check.GetMastersActionListenerEquip());
			Load(new UserinfoConnection().GetActionListenerUserBaseData(), new QuestConnection().GetActionListenerGetGuestUsers());
			Menu();

			// Stage 10201 started as QuestStartingPanelManager leaves it (its kpi reset).
			System.selectStage = System.masterData.UserQuest.First(x => x.StageId == 10201);
			System.selectButtleGuestId = 200000003;
			Load(new QuestConnection().GetActionListenerQuestStart(10201, 1, 200000003, 9003));
			System.masterData.UserQuestKpiViewModel = new UserQuestKpiViewModel();
			Singleton<BattleDataMining>.Instance.Reset();

			ResultSceneController scene = Scene<ResultSceneController>("ResultScene");
			Wire(scene);
			ResultCounterPanelManager counter = Register<ResultCounterPanelManager>(scene.sceneUI, "UI_Panel_ResultCounter");
			foreach (string field in new[] { "getGrowthPointLabel", "getExpPointLabel", "getComboPointLabel", "getDamegePointLabel" })
			{
				Set(counter, field, Build<CounterUILabel>(counter.gameObject, field));
			}
			UserExpGauge gauge = Build<UserExpGauge>(counter.gameObject, "expGauge");
			Set(gauge, "expCounter", Build<CounterUILabel>(gauge.gameObject, "expCounter"));
			Set(counter, "expGauge", gauge);
			ResultRankUpPanelManager rankUp = Register<ResultRankUpPanelManager>(scene.sceneUI, "UI_Panel_ResultRankUp");
			Set(rankUp, "animationController", Animated(rankUp));
			ResultGetItemPanelManager item = Register<ResultGetItemPanelManager>(scene.sceneUI, "UI_Panel_ResultGetItem");
			Set(item, "animationController", Animated(item));
			GameObject next = counter.transform.Find("nextButton").gameObject;

			Singleton<SceneManager>.Instance.ChangeScene("ResultScene");

			// 120 exp takes rank 1 (0-100) to rank 2; the counters end in the rank-up panel.
			Assert.True(RunUntil(() => rankUp.isActive && next.activeSelf));
			Assert.Equal(2, (int)user.UserBase["UserRank"]);
			Assert.Equal(3000 + 400, (long)user.UserBase["GrowthPoint"]);
			Assert.Equal(2, System.masterData.UserBase.UserRank);
			Assert.Equal("「Harbour 1」", Text(counter, "stageNameLabel"));
			Assert.Equal("001", Text(rankUp, "beforeRankLabel"));
			Assert.Equal("002", Text(rankUp, "afterRankLabel"));

			// The reward: one Fusion Doll (8101), already in the refreshed roster.
			Press(counter, "Button_Next");
			Assert.True(RunUntil(() => item.isActive && !rankUp.isActive && next.activeSelf));
			Assert.Equal("Fusion Doll x[ffed1f]Fusion Doll[ffffff]", Text(item, "messageLabel"));
			Assert.Equal(6, System.masterData.UserEquipCharacter.Length);
			Assert.Equal(8101, System.masterData.UserEquipCharacter.Last().CharacterId);

			// Nothing more to show: the first clear of 10201 plays its end story 2, then the quest
			// scene opens where the clear says (OpenType 3 = stage, OpenId = area 102).
			Press(counter, "Button_Next");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "StoryScene"));
			Assert.Equal(2, System.selectStoryId);
			Assert.Equal(StorySceneController.Next.Quest, System.storyNext);
			Assert.Equal(QuestSceneController.PanelType.Stage, System.openQuestPanelType);
			Assert.Equal(102, System.openQuestPanelId);
			Assert.True((bool)user.Quests.First(x => (int)x["StageId"] == 10201)["IsClear"]);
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
