using System;
using System.Linq;
using System.Reflection;
using GameServer;
using Tests.Jobs;
using UnityEngine;
using Xunit;
using Zenrilin.Core.ViewModel.Master;
using static Tests.Server.SceneParts;
using static Tests.Fields;

namespace Tests.Server
{
	public class GachaTests : JobTest
	{
		SimplePanelManager notice;
		GachaConfirmationPanelManager confirmation;
		GameObject drawButton;

		// Gacha: a single draw of the premium gacha is confirmed and sent through
		// GachaConnection; the server spends 5 of the 10 crystals and adds one of its featured
		// characters, and the refreshed user data holds both; with the drawn characters' bundles
		// preloaded, the premium animation scene starts, and at the end of its clip the result
		// scene shows the drawn character. Two draws of the point gacha spend its points and add
		// characters of its own lineup.
		[Fact]
		public void Gacha_DrawSpendsCrystalsAndAddsCharacter()
		{
			UserState user = SignUp();
			DownloadArt();
			DefaultGachaPanelManagerUI gacha = GachaPanel(1);
			Menu();
			int before = user.EquipCharacters.Count;
			CharaGetController reveal = null;
			SceneContent("GachaResultScene", ui => reveal = CharacterInfoPanel(ui));

			gacha.ButtonGacha1();
			EngineHost.RunFrames(2);
			Assert.True(confirmation.isActive);
			drawButton.SendMessage("OnClick");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "PremiumGachaAnimationScene"));
			Assert.Equal(GachaIndexPanelManager.Mode.Premium, System.GachaMode);

			Assert.Equal(5, user.Crystals);
			Assert.Equal(before + 1, user.EquipCharacters.Count);
			Assert.Equal(5, System.masterData.UserBase.GetTotalCrystal());
			// Data/gachas.json: gacha 1 features 1004 and 1001, gacha 2 (200 points a draw) 1002 and 1003.
			Assert.Contains(DrawnCharacterIds().Single(), new[] { 1004, 1001 });

			// The reveal's clip ends with the event GachaAnimationEnd.GoToGachaResult.
			new GameObject("GachaAnimation").AddComponent<GachaAnimationEnd>().SendMessage("GoToGachaResult");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "GachaResultScene" && Get<UITexture>(reveal, "charaTexture").mainTexture != null));
			Texture full = Get<UITexture>(reveal, "charaTexture").mainTexture;
			CharacterMasterViewModel drawn = System.masterData.CharacterMaster.Single(x => x.CharacterId == DrawnCharacterIds().Single());
			Assert.Equal(drawn.NickName, Text(reveal, "nameLabel"));
			Assert.Equal("Character_Full_" + drawn.TextureId, full.name);

			UserinfoConnection info = new UserinfoConnection();
			Assert.True(Execute(new GachaConnection().GetActionListenerExecute(2, 1, 2), info.GetActionListenerUserBaseData(), info.GetActionListenerUserEquipCharacterData()));
			Assert.Equal(0, System.masterData.UserBase.GachaPoint);
			Assert.Equal(before + 3, System.masterData.UserEquipCharacter.Length);
			Assert.All(DrawnCharacterIds(), x => Assert.Contains(x, new[] { 1002, 1003 }));
		}

		// Rule (gacha check): a draw is offered only when the crystals (free and paid together) or
		// the gacha points cover the price; otherwise the shortage notice shows instead.
		// Data/gachas.json: gacha 1 costs 5 crystals, gacha 2 costs 200 points.
		[Theory]
		[InlineData(1, 5, 0, 0, true)]
		[InlineData(1, 3, 2, 0, true)]
		[InlineData(1, 4, 0, 1000, false)]
		[InlineData(2, 0, 0, 200, true)]
		[InlineData(2, 100, 0, 199, false)]
		public void Gacha_DrawOfferedOnlyWhenCrystalsOrPointsCoverThePrice(int gachaId, int freeCrystals, int paidCrystals, long points, bool offered)
		{
			SignUp();
			DefaultGachaPanelManagerUI gacha = GachaPanel(gachaId);
			System.masterData.UserBase.CrystalFreeNum = freeCrystals;
			System.masterData.UserBase.CrystalPayNum = paidCrystals;
			System.masterData.UserBase.GachaPoint = points;

			gacha.ButtonGacha1();
			EngineHost.RunFrames(2);

			Assert.Equal(offered, confirmation.isActive);
			Assert.Equal(!offered, notice.isActive);
			if (!offered)
			{
				string shortage = gachaId == 1 ? "虹の結晶が足りません\n虹の結晶を購入しますか？" : "所持Pが足りません";
				Assert.Equal(shortage, ((UILabel)Get(notice, "messageLabel")).text);
			}
		}

		// Panel gacha: the sheet is fetched, each of two panel-gacha draws gets one of the
		// sheet's panels not yet got, at random, and its reward (Data/panelgacha.json: panel 1 gives
		// 1 crystal; the two draws spend the 10), and skipping the sheet (SkipGachaSheet then
		// GetGachaSheet, as BonusSheetPanelManagerUI does) moves on to sheet 2.
		[Fact]
		public void Gacha_PanelSheetDrawGetsPanelAndSkipMovesToNextSheet()
		{
			SignUp();
			GachaConnection connection = new GachaConnection();
			Assert.True(Execute(connection.GetActionGetGachaSheet(3, 1)));
			Assert.Equal(1, System.PanelGachaView.CurrentSheetNumber);

			int[] drawn = new int[2];
			for (int i = 0; i < drawn.Length; i++)
			{
				Assert.True(Execute(connection.GetActionListenerExecute(3, 1, 1), connection.GetActionGetGachaSheet(3, 1), new UserinfoConnection().GetActionListenerUserBaseData()));
				drawn[i] = System.GachaResult.PanelResults.Single().Number;
			}
			Zenrilin.Core.ViewModel.Gacha.PanelGachaContentViewModel[] panels = System.PanelGachaView.PanelGachaSheetViewModels.First(x => x.SheetNumber == 1).PanelGachaContentViewModels;
			Assert.All(drawn, n => Assert.True(panels.Single(x => x.PanelNumber == n).IsAcquired));
			Assert.Equal(2, panels.Count(x => x.IsAcquired));
			Assert.Equal(drawn.Contains(1) ? 1 : 0, System.masterData.UserBase.GetTotalCrystal());

			Assert.True(Execute(connection.GetActionSkipGachaSheet(3, 1), connection.GetActionGetGachaSheet(3, 1)));
			Assert.Equal(2, System.PanelGachaView.CurrentSheetNumber);
		}

		// Rule (bonus sheet): after a draw of another gacha, whose result holds no panels, the
		// bonus sheet opens on the current sheet with no win to replay, and the result is used up.
		[Fact]
		public void Gacha_BonusSheetAfterADrawOfAnotherGachaShowsTheCurrentSheet()
		{
			SignUp();
			GachaConnection connection = new GachaConnection();
			BonusSheetPanelManagerUI sheet = Build<BonusSheetPanelManagerUI>(null, "UI_Panel_BonusSheet");
			BonusSheetManager manager = Build<BonusSheetManager>(sheet.gameObject, "BonusSheet");
			manager.iconTextureList = Enumerable.Range(1, 3).Select(i => Child<UITexture>(manager.gameObject, "Icon" + i)).ToArray();
			manager.getIconlist = Enumerable.Range(1, 3).Select(i => Child<UISprite>(manager.gameObject, "Get" + i)).ToArray();
			BonusSheetTag tag = Build<BonusSheetTag>(sheet.gameObject, "Tags");
			tag.Tags = Enumerable.Range(1, 2).Select(i =>
			{
				GameObject tab = Child(tag.gameObject, "Tag" + i);
				Child<UISprite>(tab, "Sprite");
				Child<UILabel>(tab, "Label");
				return tab;
			}).ToArray();
			Set(manager, "bonusSheetTag", tag);
			Set(sheet, "bonusSheetManager", manager);
			Set(sheet, "bonusSheetTag", tag);
			Set(sheet, "buttonGrid", Child<UIGrid>(sheet.gameObject, "Grid"));
			manager.gameObject.SetActive(true);
			tag.gameObject.SetActive(true);
			sheet.gameObject.SetActive(true);
			Assert.True(Execute(connection.GetActionGetGachaSheet(3, 1)));
			sheet.Init(null);

			Assert.True(Execute(connection.GetActionListenerExecute(1, 1, 1)));
			Assert.Empty(System.GachaResult.PanelResults);
			sheet.Init(null);
			EngineHost.RunFrames(2);

			Assert.Null(System.GachaResult);
			Assert.Equal("1", tag.Tags[0].GetComponentInChildren<UILabel>().text);
		}

		/// <summary>
		/// Loads the user, characters and masters (as home has), then builds what GachaScene holds for the given gacha: the
		/// DefaultGachaPanelManagerUI showing it (its 3D world loaded empty), the confirmation panel
		/// with its draw button and the shared notice dialog, both registered in the shared UI.
		/// </summary>
		DefaultGachaPanelManagerUI GachaPanel(int gachaId)
		{
			UserinfoConnection info = new UserinfoConnection();
			Assert.True(Execute(info.GetActionListenerUserBaseData(), info.GetActionListenerUserEquipCharacterData(), new MasterConnection().GetActionListenerGachaMaster(), new MasterConnection().GetActionListenerCharacterMaster()));
			GachaMasterViewModel master = System.masterData.GachaMaster.Single(x => x.GachaId == gachaId);
			UIManager ui = SceneController.sharedUI;

			GameObject camera = new GameObject("BottomUICamera");
			camera.tag = "BottomUICamera";
			camera.AddComponent<Camera>();
			GameObject world = EngineHost.CreatePrefab("GachaCharactersWorld");
			world.AddComponent<GachaCharaManager>();

			GameObject root = Panel("UI_Panel_DefaultGacha", ui);
			DefaultGachaPanelManagerUI gacha = root.AddComponent<DefaultGachaPanelManagerUI>();
			gacha.gacha_characters_world = world;
			gacha.gachaController = Child<GachaInfoChangeController>(root, "GachaInfo");
			SpecialGachaInformation shown = Child<SpecialGachaInformation>(root, "Information");
			shown.Init(master);
			Set(gacha.gachaController, "specialGachasInfo", new[] { shown });
			root.SetActive(true);
			GachaCharaManager characters = (GachaCharaManager)Get(gacha, "gacha_chara");
			FieldInfo loaded = typeof(GachaCharaManager).GetField("_gacha_entity_list_all", BindingFlags.Instance | BindingFlags.NonPublic);
			loaded.SetValue(characters, Activator.CreateInstance(loaded.FieldType));
			gacha.gachaController.gacha_chara_manager = characters;

			GameObject confirm = Panel("UI_Panel_GachaConfirmation", ui);
			confirmation = confirm.AddComponent<GachaConfirmationPanelManager>();
			foreach (string label in new[] { "titleLabel", "messageLabel", "gachaLabel" })
			{
				Set(confirmation, label, Child<UILabel>(confirm, label));
			}
			Set(confirmation, "crystalSprite", Child<UISprite>(confirm, "Sprite_Crystal").gameObject);
			Set(confirmation, "gachaSprite", Child<UISprite>(confirm, "Sprite_Gacha").gameObject);
			UIWidgetActionButton button = Child<UIWidgetActionButton>(confirm, "Button_Gacha");
			button.muted = true;
			drawButton = button.gameObject;
			SceneParts.Register(ui, confirmation);

			GameObject simple = Panel("UI_Panel_Simple", ui);
			notice = simple.AddComponent<SimplePanelManager>();
			Set(notice, "messageLabel", Child<UILabel>(simple, "Label_Message"));
			Set(notice, "backGroundSprite", Child<UISprite>(simple, "Sprite_Background"));
			Set(notice, "filterSprite", Child<UISprite>(simple, "Sprite_Filter"));
			notice.singleButton = Child<UISprite>(simple, "Button_Single").gameObject;
			notice.doubleButton = Child<UISprite>(simple, "Button_Double").gameObject;
			Set(notice, "notesObject", Child<UISprite>(simple, "Notes").gameObject);
			SceneParts.Register(ui, notice);
			return gacha;
		}

		/// <summary>
		/// The single draw's result panel as GachaResultScene holds it: the reveal with its two
		/// windows, the name and texture, six rarity stars and three rarity texts.
		/// </summary>
		static CharaGetController CharacterInfoPanel(UIManager ui)
		{
			GachaGetCharacterInfoPanelManager panel = Register<GachaGetCharacterInfoPanelManager>(ui, "UI_Panel_GachaGetCharacterInfo");
			CharaGetController reveal = Build<CharaGetController>(panel.gameObject, "CharaGet");
			Set(reveal, "rarityStars", Enumerable.Range(1, 6).Select(i => Child(reveal.gameObject, "Star" + i)).ToArray());
			Set(reveal, "rarityTexts", Enumerable.Range(1, 3).Select(i =>
			{
				GameObject text = Child(reveal.gameObject, "RarityText" + i);
				Child<UISprite>(text, "Raity_Sprite");
				Child<ParticleSystem>(text, "Particle_RaityText");
				return text;
			}).ToArray());
			Set(panel, "charaGetController", reveal);
			reveal.gameObject.SetActive(true);
			return reveal;
		}

		/// <summary>The characters of the last draw's results, as the refreshed user data holds them.</summary>
		static int[] DrawnCharacterIds()
		{
			return System.GachaResult.GachaResults.Select(r => System.masterData.UserEquipCharacter.Single(x => x.EquipId == r.EquipId).CharacterId).ToArray();
		}

		static GameObject Panel(string name, UIManager ui)
		{
			GameObject root = new GameObject(name);
			root.SetActive(false);
			root.transform.parent = ui.transform;
			root.AddComponent<UIPanel>();
			return root;
		}

		static object Get(object target, string name)
		{
			return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}
	}
}
