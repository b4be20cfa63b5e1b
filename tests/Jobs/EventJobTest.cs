using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Zenrilin.Core.ViewModel.Banner;
using Zenrilin.Core.ViewModel.Quest;
using static Tests.Fields;

namespace Tests.Jobs
{
	public class EventJobTest : JobTest
	{
		// Event: a player with 4 clues who has cleared the special stage 9990101 (world 999,
		// whose two monsters drop 3 clues each, so the first reward at 10 is got) taps event 1's
		// banner: it fetches the event (/event/getevent) and opens the quest scene on its event
		// page, which reads the EventIndexViewModel: period, text, the next reward not yet got, the
		// user's points and the start button. Start opens world 999's areas.
		[Fact]
		public void Event_BannerOpensTheEventPageOfTheQuestScene()
		{
			UserState user = SignUp();
			user.EventPoints[1] = 4;
			DownloadArt();
			Load(new DataCheck().GetMastersActionListenerQuest());
			Load(new UserinfoConnection().GetActionListenerUserBaseData());
			// The clear as the battle and the result scene send it.
			Load(new QuestConnection().GetActionListenerQuestStart(9990101, 1, 200000003, 9003));
			System.masterData.UserQuestKpiViewModel = new UserQuestKpiViewModel();
			Load(new QuestConnection().GetActionListenerClear(System.masterData.QuestStart.QuestStartId));
			Menu();
			QuestSceneController quest = Scene<QuestSceneController>("QuestScene");
			Wire(quest);
			CollectionEventIndexPanelManagerUI page = Register<CollectionEventIndexPanelManagerUI>(quest.sceneUI, "UI_Panel_CollectionEventIndex");
			GameObject buttonRow = Child(page.gameObject, "DynamicButtons1");
			Build<CollectionEventDynamicButton>(buttonRow, "Button_Link1").gameObject.SetActive(true);
			Set(page, "dynamicButtons", new[] { buttonRow });
			SpecialAreaPanelManager special = Register<SpecialAreaPanelManager>(quest.sceneUI, "UI_Panel_SpecialArea");
			ScrollViewSpecialArea areas = PooledList<ScrollViewSpecialArea, ButtonSpecialArea>(special.gameObject, "Areas");
			areas.transform.Find("ScrollView").gameObject.AddComponent<UIScrollViewCancelDragIfFits>();
			areas.gameObject.SetActive(true);
			Set(special, "scrollViewArea", areas);

			// A home banner of event 1, as /banner/getbanner would list it.
			GameObject home = new GameObject("HomeScene");
			EventBannerController banner = Build<EventBannerController>(home, "EventBanner");
			Child(banner.transform.Find("EventBanner_Button").gameObject, "Texture").AddComponent<UITexture>();
			banner.gameObject.SetActive(true);
			banner.Init(new BannerViewModel { EventId = 1, ImageUrl = "" });
			List<string> log = new List<string>();
			EngineHost.LogSink = line => { lock (log) log.Add(line); };
			banner.ChangeScene();

			Assert.True(RunUntil(() => BaseScene.CurrentScene == "QuestScene" && page.isActive));
			// The growth-point reward's icon is the bundle the server names for it.
			Assert.True(RunUntil(() => Get<UITexture>(page, "rewardNextItemTexture").mainTexture != null));
			Assert.DoesNotContain(log, line => line.StartsWith("Exception: "));
			Assert.Equal(1, System.masterData.EventIndexViewModel.EventCommonMasterViewModel.EventId);
			Assert.Equal("2000/01/01 00:00～2099/12/31 00:00", Text(page, "descriptionPeriodLabel"));
			Assert.Equal("Collect clues.", Text(page, "descriptionEscriptionLabel"));
			Assert.Equal("20 clues成長P×300P", Text(page, "rewardNextLabel"));
			Assert.Equal("20", Text(page, "rewardNextPointLabel"));
			Assert.Equal("10", Text(page, "rewardNowPointLabel"));
			// The first reward, one crystal, was given at the clear.
			Assert.Equal(10 + 1, System.masterData.UserBase.CrystalFreeNum);
			Assert.Equal("Start", Text(page, "buttonStartLabel"));
			// The request panel type was used once and set back.
			Assert.Equal(QuestSceneController.PanelType.World, System.openQuestPanelType);

			Press(page, "Button_Start");
			Assert.True(RunUntil(() => special.isActive && !page.isActive));
			Assert.Equal(new[] { 99901 }, areas.specialButtons.Select(x => x.area.AreaId));

			// Past every reward the event lists none: the page opens again, its reward and point
			// fields left as they were, with no exception.
			user.EventPoints[1] = 25;
			banner.ChangeScene();
			Assert.True(RunUntil(() => page.isActive && !special.isActive));
			Assert.Empty(System.masterData.EventIndexViewModel.EventRewardViewModels);
			Assert.Equal("10", Text(page, "rewardNowPointLabel"));
			Assert.DoesNotContain(log, line => line.StartsWith("Exception: "));
		}

		// Collection event: /eventcollection/geteventcollection is read into
		// masterData.EventCollectionViewModel (its scene, rewards and the user's count).
		[Fact]
		public void Event_CollectionEventIsReadIntoMasterData()
		{
			SignUp();
			Load(new EventCollectionConnection().GetActionListenerGetEventCollection(1));

			EventCollectionViewModel collection = System.masterData.EventCollectionViewModel;
			Assert.Equal(1, collection.CollectionSceneMasterViewModel.EventId);
			Assert.Equal("Collect clues.", collection.CollectionSceneMasterViewModel.Desc);
			Assert.Equal(2, collection.CollectionSceneMasterViewModel.OpenType);
			Assert.Equal(999, collection.CollectionSceneMasterViewModel.OpenId);
			Assert.Equal(new System.DateTime(2099, 12, 31), collection.CollectionSceneMasterViewModel.ToDate);
			Assert.Equal(0, collection.UserCollectionViewModel.CollectNum);
		}
	}
}
