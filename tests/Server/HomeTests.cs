using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Tests.Jobs;
using UnityEngine;
using Xunit;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using static Tests.Fields;

namespace Tests.Server
{
	public class HomeTests : JobTest
	{
		// Home: entering home fetches only the data still missing (the user base and the
		// gacha master held already are kept), then sets up purchases; with the title's art
		// downloaded, the party's and the backgrounds' bundles are preloaded and the home panel is
		// pushed and set up with the blank art.
		[Fact]
		public void Home_EnteringFetchesOnlyMissingDataThenSetsUpPurchases()
		{
			UserState user = SignUp();
			DownloadArt();
			Assert.True(Execute(new UserinfoConnection().GetActionListenerUserBaseData()));
			UserBaseViewModel userBase = System.masterData.UserBase;
			GachaMasterViewModel[] gachas = new GachaMasterViewModel[0];
			System.masterData.GachaMaster = gachas;
			Menu();
			HomePanelManager home = null;

			EnterHome(ui => home = HomePanel(ui));

			Assert.Equal("HomeScene", BaseScene.CurrentScene);
			Assert.Same(userBase, System.masterData.UserBase);
			Assert.Same(gachas, System.masterData.GachaMaster);
			GameData data = new GameData(GameData.DefaultFolder);
			Assert.Equal(user.EquipCharacters.Count, System.masterData.UserEquipCharacter.Length);
			Assert.Equal(data.Rows("characters").Count, System.masterData.CharacterMaster.Length);
			Assert.Equal(data.Rows("queststages").Count, System.masterData.QuestStageMaster.Length);
			Assert.Equal(data.Rows("purchasecrystals").Count, System.masterData.PurchaseCristalMaster.Length);
			Assert.NotNull(System.masterData.UserGiftsInfo);

			UITexture background = home.BackgroundHome.GetComponent<UITexture>();
			Assert.True(RunUntil(() => home.isActive && background.mainTexture != null && home.TextureMainCharacter.mainTexture != null));
			// HomePanelManager's background bands: 6-16 h morning, 17-19 h evening, else night.
			int hour = DateTime.Now.Hour;
			Assert.Equal("Bg_HomeBg_" + (5 < hour && hour <= 16 ? "mo" : 16 < hour && hour <= 19 ? "ev" : "ni"), background.mainTexture.name);
			// The main character is the first of the active party by position.
			UserPartyMemberViewModel first = System.masterData.GetActivePartyMember().OrderBy(x => x.PositionId).First();
			int characterId = System.masterData.UserEquipCharacter.First(x => x.EquipId == first.EquipId).CharacterId;
			Assert.Equal("Character_Full_" + System.masterData.CharacterMaster.First(x => x.CharacterId == characterId).TextureId, home.TextureMainCharacter.mainTexture.name);
			Assert.Equal(userBase.NickName, home.LabelUserName.text);
			// Init ends with the gift badge: the number of unread gifts.
			Assert.Equal(System.masterData.UserGiftsInfo.UserGift.Count(x => !x.ReadFlg).ToString(), Get<GameObject>(home, "gift_number").GetComponentInChildren<UILabel>().text);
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
		/// Changes to HomeScene and runs frames until its last batch has set up purchases; loaded,
		/// when given, runs with the scene's UI as soon as the scene has loaded.
		/// </summary>
		static void EnterHome(Action<UIManager> loaded = null)
		{
			Singleton<SceneManager>.Instance.ChangeScene("HomeScene");
			if (loaded != null)
			{
				Assert.True(RunUntil(() => Singleton<SceneManager>.Instance.GetSceneController<HomeSceneController>() != null));
				loaded(Singleton<SceneManager>.Instance.GetSceneController<HomeSceneController>().sceneUI);
			}
			Assert.True(RunUntil(() => System.purchaseCont != null));
		}

		/// <summary>
		/// UI_Panel_Home as the home scene holds it, registered in its UI: the widgets Init sets,
		/// the background's texture, the rotating banners (three slots), the two event banners,
		/// four party icons, the status labels and the three gauges.
		/// </summary>
		static HomePanelManager HomePanel(UIManager ui)
		{
			HomePanelManager home = Register<HomePanelManager>(ui, "UI_Panel_Home");
			home.BackgroundHome.AddComponent<UITexture>();
			BannerChangeController banners = home.BannerInformation = Build<BannerChangeController>(home.gameObject, "BannerInformation");
			GameObject dots = Child(banners.gameObject, "Dots");
			dots.AddComponent<UIGrid>();
			Set(banners, "dotObjects", dots.AddComponent<UIGridCenterOnChildren>());
			Set(banners, "dotSprites", Enumerable.Range(1, 3).Select(i => Child(dots, "Dot" + i).AddComponent<UISprite>()).ToArray());
			Set(banners, "bannerButtons", Enumerable.Range(1, 3).Select(i => Child(banners.gameObject, "Banner" + i)).ToArray());
			foreach (GameObject banner in Get<GameObject[]>(banners, "bannerButtons"))
			{
				Child(banner, "Texture").AddComponent<UITexture>();
			}
			List<Component> parts = new List<Component> { banners };
			foreach (string name in new[] { "topEventBannerController", "bottomEventBannerController" })
			{
				EventBannerController banner = Build<EventBannerController>(home.gameObject, name);
				Child(banner.transform.Find("EventBanner_Button").gameObject, "Texture").AddComponent<UITexture>();
				Set(home, name, banner);
				parts.Add(banner);
			}
			foreach (string name in new[] { "HpParameterBar", "AttackParameterBar", "HealParameterBar" })
			{
				ParameterBar bar = Build<ParameterBar>(home.WindowCharacter, name);
				bar.bar = bar.gameObject.AddComponent<UIProgressBar>();
				Set(home, name, bar);
				parts.Add(bar);
			}
			home.PartyMembers = Enumerable.Range(1, 4).Select(i => Build<CharacterIconTap>(home.WindowCharacter, "Character_Icon" + i)).ToArray();
			home.CharacterStatusInfo = Build<CharacterStatusInfo>(home.WindowCharacter, "CharacterStatusInfo");
			parts.AddRange(home.PartyMembers);
			parts.Add(home.CharacterStatusInfo);
			foreach (Component part in parts)
			{
				part.gameObject.SetActive(true);
			}
			return home;
		}
	}
}
