using System.Linq;
using GameServer;
using PathologicalGames;
using UnityEngine;
using Xunit;
using static Tests.Fields;

namespace Tests.Jobs
{
	public class ShopJobTest : JobTest
	{
		// The shop's goods for a crystal each: /shop/healstamina fills the stamina,
		// /shop/addcharacternum and /shop/addfriendnum add PayCharacterCapacity and PayFriendCapacity
		// (5 each) to GetMaxCharacterNum and GetMaxFriendNum.
		[Fact]
		public void Shop_CrystalsBuyStaminaAndCharacterAndFriendSlots()
		{
			UserState user = SignUp();
			user.UserBase["Stamina"] = 3;
			Load(new MasterConnection().GetActionListenerGameStandardMaster(), new UserinfoConnection().GetActionListenerUserBaseData());
			GlobalMenuSceneController menu = Menu();
			UIManager shopUI = Scene<ShopSceneController>("ShopScene").sceneUI;
			ShopIndexPanelManager index = Register<ShopIndexPanelManager>(shopUI, "UI_Panel_ShopIndex");
			GoodsBuyPanelManager goods = Register<GoodsBuyPanelManager>(shopUI, "UI_Panel_GoodsBuy");
			SuccessPanelManager success = Register<SuccessPanelManager>(shopUI, "UI_Panel_GoodsBuySuccess");
			SimplePanelManager dialog = Register<SimplePanelManager>(SceneController.sharedUI, "UI_Panel_Simple");
			shopUI.Push<ShopIndexPanelManager>("UI_Panel_ShopIndex").Init();

			Press(index, "Button_Sniew");
			Press(goods, "Button_Enter");
			Assert.True(RunUntil(() => dialog.isActive));
			Assert.Equal("体力を全回復しました", Text(dialog, "messageLabel"));
			Assert.Equal(20, System.masterData.UserBase.Stamina);
			Press(dialog, "Button_1");

			Press(index, "Button_Character");
			Press(goods, "Button_Enter");
			Assert.True(RunUntil(() => success.isActive));
			Assert.Equal("所持 キャラ枠：50→[ffff00]55[FFFFFF]", Text(success, "possessionLabel"));
			Press(success, "Button_OK");
			Assert.True(RunUntil(() => !success.isActive));
			Assert.Equal("現在55枠", Text(index, "characterCurrentMax"));

			Press(index, "Button_Friend");
			Press(goods, "Button_Enter");
			Assert.True(RunUntil(() => success.isActive));
			Assert.Equal("所持 フレンド枠：20→[ffff00]25[FFFFFF]", Text(success, "possessionLabel"));
			Press(success, "Button_OK");
			Assert.True(RunUntil(() => !success.isActive));
			Assert.Equal("現在25枠", Text(index, "friendCurrentMax"));

			// Three crystals of the ten spent; the header shows what is left.
			Assert.Equal(7, user.Crystals);
			Assert.Equal(7, System.masterData.UserBase.GetTotalCrystal());
			Assert.Equal("7", Text(menu.headePanel, "crystalLabel"));
		}

		// Purchase: on the unpaid store (BillingStore.TestPaid false) the age check's
		// "20 and over" leads to CrystalBuy, whose Button_Buy opens a purchase on the server
		// (/shop/openpurchase) that the store declines: OnPlatformPurchaseFailed shows the failure
		// dialog, no crystal is added.
		[Fact]
		public void Shop_CrystalPurchaseOnTheUnpaidStoreAddsNoCrystals()
		{
			UserState user = SignUp();
			Load(new MasterConnection().GetActionListenerGetPurchaseCrystalMaster(), new UserinfoConnection().GetActionListenerUserBaseData());
			// As HomeSceneController.InitPurchase sets it up.
			System.InitPurchaseController(System.masterData.PurchaseCristalMaster.Select(x => x.ItemId).ToArray());
			string failure = null;
			System.purchaseCont.OnPlatformPurchaseFailed += message => failure = message;
			Menu();
			UIManager shopUI = Scene<ShopSceneController>("ShopScene").sceneUI;
			ShopIndexPanelManager index = Register<ShopIndexPanelManager>(shopUI, "UI_Panel_ShopIndex");
			YearSelectPanelManager year = Register<YearSelectPanelManager>(shopUI, "UI_Panel_YearSelect");
			CrystalBuyPanelManager buy = Register<CrystalBuyPanelManager>(shopUI, "UI_Panel_CrystalBuy");
			SpawnPool rows = CrystalList(buy);
			SimplePanelManager dialog = Register<SimplePanelManager>(SceneController.sharedUI, "UI_Panel_Simple");
			shopUI.Push<ShopIndexPanelManager>("UI_Panel_ShopIndex").Init();

			Press(index, "Button_Gold");
			Press(year, "Button_20");
			EngineHost.RunFrame();
			// The third pack: crystal_012, 10 crystals and 2 more free.
			CrystalType pack = rows.GetComponentsInChildren<CrystalType>().OrderBy(x => x.name).ElementAt(2);
			pack.ButtonBuy();
			Press(buy, "Button_Buy");

			Assert.True(RunUntil(() => dialog.isActive));
			Assert.NotNull(failure);
			Assert.Equal("購入に失敗しました", Text(dialog, "messageLabel"));
			Assert.Equal("crystal_012", user.Purchases.Values.Single());
			Assert.Equal(10, user.Crystals);
			Load(new UserinfoConnection().GetActionListenerUserBaseData());
			Assert.Equal(10, System.masterData.UserBase.GetTotalCrystal());
			// The declined purchase is over: another may start.
			Assert.True(System.purchaseCont.IsPurchasable(false));
		}

		/// <summary>
		/// CrystalBuy's pack list: a spawn pool of CrystalType rows under it.
		/// </summary>
		static SpawnPool CrystalList(CrystalBuyPanelManager buy)
		{
			CrystalsListSale list = PooledList<CrystalsListSale, CrystalType>(buy.gameObject, "CrystalsList", null, "crystalType");
			list.gameObject.SetActive(true);
			Set(buy, "crystalsListSale", list);
			return list.GetComponentInChildren<SpawnPool>(true);
		}

		public override void Dispose()
		{
			// The age bracket and the chosen pack are static, as the game keeps them.
			YearSelectPanelManager.YearInterval = 0;
			CrystalType.CrystalIndex = -1;
			CrystalType.CrystalNum = -1;
			CrystalType.CrystalPrice = -1;
			base.Dispose();
		}
	}
}
