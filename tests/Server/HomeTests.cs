using System;
using GameServer;
using UnityEngine;
using Xunit;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;

namespace Tests.Server
{
	public class HomeTests : ServerTest
	{
		// Job 4 (home): entering home fetches only the data still missing (the user base and the
		// gacha master held already are kept), then sets up purchases.
		[Fact]
		public void Home_EnteringFetchesOnlyMissingDataThenSetsUpPurchases()
		{
			UserState user = SignUp();
			Assert.True(Execute(new UserinfoConnection().GetActionListenerUserBaseData()));
			UserBaseViewModel userBase = System.masterData.UserBase;
			GachaMasterViewModel[] gachas = new GachaMasterViewModel[0];
			System.masterData.GachaMaster = gachas;

			EnterHome();

			Assert.Equal("HomeScene", BaseScene.CurrentScene);
			Assert.Same(userBase, System.masterData.UserBase);
			Assert.Same(gachas, System.masterData.GachaMaster);
			GameData data = new GameData(GameData.DefaultFolder);
			Assert.Equal(user.EquipCharacters.Count, System.masterData.UserEquipCharacter.Length);
			Assert.Equal(data.Rows("characters").Count, System.masterData.CharacterMaster.Length);
			Assert.Equal(data.Rows("queststages").Count, System.masterData.QuestStageMaster.Length);
			Assert.Equal(data.Rows("purchasecrystals").Count, System.masterData.PurchaseCristalMaster.Length);
			Assert.NotNull(System.masterData.UserGiftsInfo);
		}

		// Rule (home day change): a past DayChangeExpireDate is fetched again; the login gifts are
		// dropped and fetched again only when it lies on an earlier day.
		[Theory]
		[InlineData("later", false, false)]
		[InlineData("earlier today", true, false)]
		[InlineData("yesterday", true, true)]
		public void Home_DayChangeRefetchesExpiryAndOnNewDayLoginGifts(string expiry, bool expiryFetched, bool giftsFetched)
		{
			SignUp();
			DateTimeOffset held = expiry == "later" ? DateTimeOffset.Now.AddHours(1)
				: expiry == "earlier today" ? new DateTimeOffset(DateTime.Today)
				: new DateTimeOffset(DateTime.Today.AddHours(-1));
			LoginGiftViewModel[] gifts = new LoginGiftViewModel[0];
			System.masterData.DayChangeExpireDate = held;
			System.masterData.LoginGift = gifts;

			EnterHome();

			// The server's day change is the next midnight.
			Assert.Equal(expiryFetched ? new DateTimeOffset(DateTime.Today.AddDays(1)) : held, System.masterData.DayChangeExpireDate);
			Assert.NotNull(System.masterData.LoginGift);
			Assert.Equal(giftsFetched, !ReferenceEquals(gifts, System.masterData.LoginGift));
		}

		/// <summary>
		/// Changes to HomeScene and runs frames until its last batch has set up purchases.
		/// </summary>
		static void EnterHome()
		{
			Singleton<SceneManager>.Instance.ChangeScene("HomeScene");
			Assert.True(RunUntil(() => System.purchaseCont != null));
		}
	}
}
