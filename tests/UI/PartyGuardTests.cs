using System.Linq;
using Xunit;
using Zenrilin.Core.ViewModel.User;
using static Tests.Fields;

namespace Tests.UI
{
	public class PartyGuardTests : UITest
	{
		const string DiscardText = "パーティの切り替え\nまたは変更がされています。\n変更を破棄して移動しますか？";

		SimplePanelManager dialog;

		/// <summary>
		/// The user's party data and masters as the party scene loads them, the discard dialog in
		/// the shared UI, and the party edit panel pushed with its deck (ButtonPartyChange, its dots
		/// and four character icons) set up from the party in use.
		/// </summary>
		ButtonPartyChange EditParty()
		{
			SignUp();
			Load(new DataCheck().GetMastersActionListenerEquip());
			Load(new UserinfoConnection().GetActionListenerUserBaseData());
			dialog = Register<SimplePanelManager>(SceneController.sharedUI, "UI_Panel_Simple");

			UIManager ui = Scene<PartySceneController>(SceneName.PARTY_SCENE).sceneUI;
			PartyEditPanelManager panel = Register<PartyEditPanelManager>(ui, "UI_Panel_PartyEdit");
			ButtonPartyChange deck = panel.buttonPartyChange = Build<ButtonPartyChange>(panel.gameObject, "Deck");
			PartyCharacters characters = Build<PartyCharacters>(deck.gameObject, "Characters");
			for (int i = 1; i <= 4; i++)
			{
				Child(characters.gameObject, "Icon" + i).AddComponent<PartyCharactersIconBase>().positionId = i;
			}
			Set(deck, "partyCharacters", characters);
			// No asset bundle is downloaded here to show the song's icon from.
			Set(deck, "passiveSkillIconTexture", null);
			Set(deck, "dotSprites", Enumerable.Range(1, 3).Select(i => Child(deck.gameObject, "Dot" + i).AddComponent<UISprite>()).ToArray());
			characters.gameObject.SetActive(true);
			deck.gameObject.SetActive(true);
			ui.Init(SceneName.PARTY_SCENE);
			ui.Push("UI_Panel_PartyEdit");
			deck.Init();
			return deck;
		}

		static UserEquipCharacterViewModel Equip(long equipId)
		{
			return System.masterData.UserEquipCharacter.First(x => x.EquipId == equipId);
		}

		// Leaving an unchanged party passes the guard (SystemManager.DiscardPartyChange); an
		// edited one waits behind the discard dialog, whose yes drops the edit and moves on.
		[Fact]
		public void PartyEdit_GuardPassesUnchangedAndAsksForEdited()
		{
			ButtonPartyChange deck = EditParty();
			Assert.Same(deck, System.buttonPartyChange);
			int moved = 0;
			System.DiscardPartyChange(() => moved++);
			Assert.Equal(1, moved);

			deck.Exchange(Equip(102), Equip(105));
			System.DiscardPartyChange(() => moved++);
			Assert.Equal(1, moved);
			Assert.True(RunUntil(() => dialog.isActive, 10));
			Assert.Equal(DiscardText, Get<UILabel>(dialog, "messageLabel").text);

			Press(dialog, "Button_1");
			Assert.Equal(2, moved);
			Assert.Null(System.buttonPartyChange);
			// The edit was made on the deck's copies; the user's party is as the server sent it.
			Assert.Equal(102, System.masterData.UserPartyMember.First(x => x.PartyId == 1 && x.PositionId == 2).EquipId);
		}

		// Rule: the party bases count too, so a new song (passive skill) or another party put in
		// use (paging the deck) is a change.
		[Theory]
		[InlineData("song")]
		[InlineData("page")]
		public void PartyEdit_PartyBaseEditsCount(string edit)
		{
			ButtonPartyChange deck = EditParty();
			if (edit == "song")
			{
				deck.ChangePassiveSkill(33002);
			}
			else
			{
				deck.ButtonRight();
			}
			Assert.True(deck.IsPartyInfoChanged());
		}
	}
}
