using Billing;
using GameServer;
using Xunit;

namespace Tests.UI
{
	public class PurchaseTests : UITest
	{
		readonly int yearInterval = YearSelectPanelManager.YearInterval;
		readonly int crystalIndex = CrystalType.CrystalIndex;

		// Issue 8: Buy on the crystal panel opens a purchase on the server (/shop/openpurchase);
		// the unpaid store declines it, OnPlatformPurchaseFailed shows the failure dialog and no
		// crystal is added, on the server or in the client's user data.
		[Fact]
		public void Purchase_UnpaidStoreFailsAndAddsNoCrystals()
		{
			BillingStore.TestPaid = false;
			UserState user = SignUp();
			Load(new MasterConnection().GetActionListenerGetPurchaseCrystalMaster(), new UserinfoConnection().GetActionListenerUserBaseData());
			int paid = (int)user.UserBase["CrystalPayNum"], free = (int)user.UserBase["CrystalFreeNum"];
			System.InitPurchaseController(null);
			string failure = null;
			System.purchaseCont.OnPlatformPurchaseFailed += message => failure = message;
			SimplePanelManager dialog = Build<SimplePanelManager>(SceneController.sharedUI.gameObject, "UI_Panel_Simple");
			dialog.sceneUI = SceneController.sharedUI;
			SceneController.sharedUI.RegisterPanel(dialog);

			// The pack crystal_006 chosen, for a buyer of 20 or more (no monthly limit check). The
			// pack list (crystalsListSale) is scene content; its Start logs the missing list.
			UIManager shopUI = Scene<ShopSceneController>(SceneName.SHOP_SCENE).sceneUI;
			CrystalBuyPanelManager panel = Build<CrystalBuyPanelManager>(shopUI.gameObject, "UI_Panel_CrystalBuy");
			panel.battle_shop_flg = true;
			panel.gameObject.SetActive(true);
			panel.Init();
			YearSelectPanelManager.YearInterval = 2;
			CrystalType.CrystalIndex = 1;
			Press(panel, "Button_Buy");

			Assert.True(RunUntil(() => failure != null, 300));
			Assert.Equal("crystal_006", Assert.Single(user.Purchases).Value);
			Assert.True(RunUntil(() => dialog.isActive, 10));
			Assert.Equal("購入に失敗しました", Get<UILabel>(dialog, "messageLabel").text);
			Assert.Equal(paid, (int)user.UserBase["CrystalPayNum"]);
			Assert.Equal(free, (int)user.UserBase["CrystalFreeNum"]);
			Assert.Equal(paid + free, System.masterData.UserBase.GetTotalCrystal());
			// The failure ends the purchase, so the next one may start.
			Assert.True(System.purchaseCont.IsPurchasable(false));
		}

		public override void Dispose()
		{
			YearSelectPanelManager.YearInterval = yearInterval;
			CrystalType.CrystalIndex = crystalIndex;
			BillingStore.TestPaid = false;
			base.Dispose();
		}
	}
}
