using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Zenrilin.Core.ViewModel.User;
using static Tests.Fields;

namespace Tests.Jobs
{
	public class CharacterSaleJobTest : JobTest
	{
		// The detail panel's lock (/user/ChangeUserEquipCharacterLockStatus) keeps a
		// character out of the sale list's choice, as party members are; unlocked, it is chosen and
		// /party/saleusercharacter removes it for its SaleBaseValue in growth points.
		[Fact]
		public void Sale_LockedOrPartyCharactersStayAndTheSoldOneBecomesGrowthPoints()
		{
			UserState user = SignUp();
			Load(new DataCheck().GetMastersActionListenerEquip());
			Load(new UserinfoConnection().GetActionListenerUserBaseData());
			Menu();
			UIManager partyUI = Scene<PartySceneController>("PartyScene").sceneUI;

			// The doll (equip 105, the only one in no party) locked from its detail panel.
			ToggleLock(partyUI, 105);
			Assert.True((bool)user.FindCharacter(105)["IsLocked"]);
			Assert.True(Equip(105).IsLocked);

			CharacterSalePanelManager sale = SalePanel(partyUI);
			SaleCheckPanelManager check = CheckPanel(partyUI);
			partyUI.Push<CharacterSalePanelManager>("UI_Panel_CharacterSale").Init();
			CharacterListSale list = sale.characterListSale;
			Assert.Equal(5, list.charaIcons.Count);
			foreach (CharacterIconBase icon in list.charaIcons)
			{
				icon.SendMessage("OnClick");
			}
			Assert.All(list.selectIcons, x => Assert.Null(x));

			// Unlocked again, the doll is chosen for its 50 P and sold.
			ToggleLock(partyUI, 105);
			sale.Init();
			list.charaIcons.First(x => x.equipChara.EquipId == 105).SendMessage("OnClick");
			Assert.Equal("獲得P:50P", Text(list, "getPointLabel"));
			list.ButtonSale();
			EngineHost.RunFrame();
			Assert.True(check.isActive);
			Press(check, "Button_Yes");

			Assert.True(RunUntil(() => list.charaIcons.Count == 4));
			Assert.Null(user.FindCharacter(105));
			Assert.Equal(3000 + 50, System.masterData.UserBase.GrowthPoint);
			Assert.DoesNotContain(System.masterData.UserEquipCharacter, x => x.EquipId == 105);
		}

		static UserEquipCharacterViewModel Equip(long equipId)
		{
			return System.masterData.UserEquipCharacter.First(x => x.EquipId == equipId);
		}

		/// <summary>
		/// Button_Lock of the character's detail panel, then frames until the roster is fetched again.
		/// </summary>
		static void ToggleLock(UIManager ui, long equipId)
		{
			CharacterDetailInfoSceneManager detail = ui.Find<CharacterDetailInfoSceneManager>("UI_Panel_CharacterDetailInfo");
			if (detail == null)
			{
				detail = Register<CharacterDetailInfoSceneManager>(ui, "UI_Panel_CharacterDetailInfo");
				Set(detail, "characterInfo", Build<CharacterStatusDetailInfo>(detail.gameObject, "characterInfo"));
				detail.gameObject.SetActive(true);
			}
			// As Init(equipCharacter, ...) leaves it for that character.
			Set(detail, "equipCharacter", Equip(equipId));
			UserEquipCharacterViewModel[] before = System.masterData.UserEquipCharacter;
			Press(detail, "Button_Lock");
			Assert.True(RunUntil(() => System.masterData.UserEquipCharacter != before));
		}

		/// <summary>
		/// The sale panel with its pooled list of selectable icons.
		/// </summary>
		static CharacterSalePanelManager SalePanel(UIManager ui)
		{
			CharacterSalePanelManager sale = Register<CharacterSalePanelManager>(ui, "UI_Panel_CharacterSale");
			CharacterListSale list = PooledList<CharacterListSale, CharacterIconSelect>(sale.gameObject, "CharacterList");
			list.selectMax = 10;
			Set(list, "alphaChangerController", Build<UIAlphaChangerController>(list.gameObject, "AlphaChanger"));
			Set(list, "enterButton", ActiveButton(list.gameObject, "Button_Enter"));
			Set(list, "clearButton", ActiveButton(list.gameObject, "Button_Clear"));
			list.gameObject.SetActive(true);
			sale.characterListSale = list;
			return sale;
		}

		/// <summary>
		/// The sale confirmation with its icon slots and grids; the rarity warning sits in its own row.
		/// </summary>
		static SaleCheckPanelManager CheckPanel(UIManager ui)
		{
			SaleCheckPanelManager check = Register<SaleCheckPanelManager>(ui, "UI_Panel_SaleCheck");
			Set(check, "icons", Enumerable.Range(1, 3).Select(i => Build<CharacterIconTap>(check.gameObject, "Icon" + i)).ToArray<CharacterIconTap>());
			Set(check, "iconGrid", Build<UIGrid>(check.gameObject, "iconGrid"));
			Set(check, "cautionGrid", Build<UIGrid>(check.gameObject, "cautionGrid"));
			Set(check, "cautionRerity_4", Child(Child(check.gameObject, "RarityRow"), "cautionRerity_4"));
			return check;
		}
	}
}
