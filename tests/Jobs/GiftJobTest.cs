using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using static Tests.Fields;

namespace Tests.Jobs
{
	public class GiftJobTest : JobTest
	{
		// "Receive all" opens every unread gift (/gift/usergiftopen): 5 crystals, the
		// character 1002 and 1000 growth points (Data/user.json) reach the user, and the history
		// panel lists the three items.
		[Fact]
		public void Gift_OpenAllAddsTheGiftsItemsAndListsThemInTheHistory()
		{
			UserState user = SignUp();
			GiftScene scene = OpenGiftScene();
			Assert.Equal(3, scene.Rows.Length);

			Press(scene.Display, "Button_AllSelect");
			Assert.Equal("ギフトリストに届いている\nギフトメッセージを一括で受け取りますか？", Text(scene.Dialog, "messageLabel"));
			Press(scene.Dialog, "Button_1");
			Assert.True(RunUntil(() => System.masterData.UserBase.GetTotalCrystal() == 15));
			Assert.Equal(15, user.Crystals);
			Assert.Equal(3000 + 1000, System.masterData.UserBase.GrowthPoint);
			Assert.Equal(1002, System.masterData.UserEquipCharacter.Last().CharacterId);
			Assert.Equal(6, System.masterData.UserEquipCharacter.Length);

			// The title bar's right button (the gift icon) opens the history.
			Press(scene.Menu.titleBarPanel, "Button_Right");
			Assert.True(scene.History.isActive);
			Assert.Equal("3/50件", Text(scene.History, "sumLabel"));
			Assert.Equal(3, scene.History.GetComponentsInChildren<GiftHistroyType>().Length);
		}

		// Lock and delete: an opened gift stays in the list as read; its panel locks it
		// (/gift/changelockstatus), and a locked gift's delete only says it is protected.
		[Fact]
		public void Gift_OpenedGiftLockedFromItsPanelIsNotDeleted()
		{
			UserState user = SignUp();
			GiftScene scene = OpenGiftScene();

			// The 5-crystal gift (GiftId 1): its row's red button, then the panel's.
			scene.Rows.First(x => x.currentUserGiftId == 1).RedButton();
			Press(scene.Display, "Button_RedSelect");
			Assert.True(RunUntil(() => scene.Protected.isActive));
			WaitForLoading();
			Assert.Equal(15, user.Crystals);
			Assert.Equal("A present from the team: 5.", Text(scene.Protected, "MessageLabel"));
			Assert.Equal("保護", Text(scene.Protected, "buttonProtectedLabel"));

			Press(scene.Protected, "Button_Protect");
			Assert.True(RunUntil(() => scene.Dialog.isActive && !scene.Protected.isActive));
			Assert.Equal("ギフトメッセージを保護しました。", Text(scene.Dialog, "messageLabel"));
			Assert.True((bool)user.Gifts.First(x => (long)x["GiftId"] == 1)["IsLocked"]);
			Press(scene.Dialog, "Button_1");

			// The read gift's yellow button opens its panel again; delete is refused.
			WaitForLoading();
			scene.Rows.First(x => x.currentUserGiftId == 1).YellowButton();
			Press(scene.Display, "Button_YellowSelect");
			Assert.True(RunUntil(() => scene.Protected.isActive));
			WaitForLoading();
			Assert.Equal("保護解除", Text(scene.Protected, "buttonProtectedLabel"));
			Press(scene.Protected, "Button_Cancel");
			Assert.True(RunUntil(() => scene.Dialog.isActive));
			Assert.Equal("ギフトは保護しています", Text(scene.Dialog, "messageLabel"));
			Assert.Contains(user.Gifts, x => (long)x["GiftId"] == 1);
		}

		class GiftScene
		{
			public GlobalMenuSceneController Menu;
			public GiftDisPlayPanelManager Display;
			public ProtectedPanelManager Protected;
			public GiftHistoryPanelManager History;
			public SimplePanelManager Dialog;

			public GiftType[] Rows
			{
				get { return Display.GetComponentsInChildren<GiftType>(); }
			}
		}

		/// <summary>
		/// The gift scene's panels, with the gift list shown as GiftSceneController shows it.
		/// </summary>
		static GiftScene OpenGiftScene()
		{
			Load(new DataCheck().GetMastersActionListenerEquip());
			Load(new UserinfoConnection().GetActionListenerUserBaseData(), new GiftConnection().GetActionListenerGetUserGifts());
			GiftScene scene = new GiftScene { Menu = Menu() };
			UIManager giftUI = Scene<GiftSceneController>("GiftScene").sceneUI;
			scene.Display = Register<GiftDisPlayPanelManager>(giftUI, "UI_Panel_GiftDisPlay");
			GiftsList list = PooledList<GiftsList, GiftType>(scene.Display.gameObject, "GiftsList", null, "giftType");
			list.gameObject.SetActive(true);
			Set(scene.Display, "giftsList", list);
			foreach (string button in new[] { "all_delete_button", "all_Acceptance_button" })
			{
				scene.Display.transform.Find(button).gameObject.AddComponent<BoxCollider>();
			}
			scene.Protected = Register<ProtectedPanelManager>(giftUI, "UI_Panel_Protected");
			Set(scene.Protected, "bottomAnchor", Build<UIAnchor>(scene.Protected.gameObject, "bottomAnchor"));
			scene.History = Register<GiftHistoryPanelManager>(giftUI, "UI_Panel_GiftHistory");
			GiftHistoryList history = PooledList<GiftHistoryList, GiftHistroyType>(scene.History.gameObject, "GiftHistoryList", null, "giftHistoryType");
			history.gameObject.SetActive(true);
			Set(scene.History, "giftHistoryList", history);
			scene.Dialog = Register<SimplePanelManager>(SceneController.sharedUI, "UI_Panel_Simple");
			giftUI.Push<GiftDisPlayPanelManager>("UI_Panel_GiftDisPlay").Init();
			WaitForLoading();
			return scene;
		}

		public override void Dispose()
		{
			// The clicked row is static, as the game keeps it.
			GiftType.ClickedUserGiftViewModelGiftId = -1;
			base.Dispose();
		}
	}
}
