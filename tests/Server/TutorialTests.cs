using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using static Tests.Server.SceneParts;
using static Tests.Fields;

namespace Tests.Server
{
	public class TutorialTests : ServerTest
	{
		// Job 3 (tutorial): the name entry enables Enter once a name is typed and the terms are
		// accepted; Enter sends inituser with the nickname, loads the user and the masters and
		// starts story 1, which leads to the tutorial gacha.
		[Fact]
		public void Tutorial_NameEntrySetsNicknameAndStartsFirstStory()
		{
			UserState user = SignUp();
			UIInput name;
			UIToggle policy;
			GameObject enter;
			InputNamePanelManager panel = InputNamePanel(out name, out policy, out enter);
			EngineHost.RunFrame();
			panel.Init(false);
			Assert.False(enter.GetComponent<BoxCollider>().enabled);

			name.value = "Mika";
			policy.value = true;
			panel.CheckEnter();
			Assert.True(enter.GetComponent<BoxCollider>().enabled);
			enter.SendMessage("OnClick");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "StoryScene"));

			Assert.Equal("Mika", (string)user.UserBase["NickName"]);
			Assert.Equal("Mika", System.masterData.UserBase.NickName);
			Assert.NotNull(System.masterData.CharacterMaster);
			Assert.Equal(1, System.selectStoryId);
			Assert.Equal(StorySceneController.Next.TutorialGacha, System.storyNext);
		}

		// Job 3 (tutorial): the tutorial gacha, queued as StoryMainPanelManager does at the end of
		// story 1, adds one of the first gacha's featured characters for free, and the refreshed
		// characters hold it.
		[Fact]
		public void Tutorial_GachaAddsCharacterForFree()
		{
			UserState user = SignUp();
			int before = user.EquipCharacters.Count;
			UserinfoConnection info = new UserinfoConnection();

			Assert.True(Execute(new TutorialConnection().GetActionListenerGachaexecute(), info.GetActionListenerUserEquipCharacterData()));

			Assert.Equal(before + 1, user.EquipCharacters.Count);
			Assert.Equal(10, user.Crystals);
			long equipId = System.GachaResult.GachaResults.Single().EquipId;
			// Data/gachas.json: gacha 1 features characters 1004 and 1001.
			Assert.Contains(System.masterData.UserEquipCharacter.Single(x => x.EquipId == equipId).CharacterId, new[] { 1004, 1001 });
		}

		/// <summary>
		/// The name entry panel as TutorialStartScene holds it: name and invitation inputs, the terms
		/// toggle and the Enter button with its ButtonActiveController.
		/// </summary>
		static InputNamePanelManager InputNamePanel(out UIInput name, out UIToggle policy, out GameObject enter)
		{
			GameObject root = new GameObject("UI_Panel_InputName");
			root.SetActive(false);
			root.AddComponent<UIPanel>();
			InputNamePanelManager panel = root.AddComponent<InputNamePanelManager>();
			name = Child<UIInput>(root, "Input_Name");
			policy = Child<UIToggle>(root, "Toggle_Policy");
			UIWidgetActionButton button = Child<UIWidgetActionButton>(root, "Button_Enter");
			button.muted = true;
			enter = button.gameObject;
			enter.AddComponent<BoxCollider>();
			enter.AddComponent<UISprite>();
			enter.AddComponent<UILabel>();
			Set(panel, "nameInput", name);
			Set(panel, "policyToggle", policy);
			Set(panel, "invitationInput", Child<UIInput>(root, "Input_Invitation"));
			Set(panel, "backGroundSprite", Child<UISprite>(root, "Sprite_Background"));
			Set(panel, "enterButtonController", enter.AddComponent<ButtonActiveController>());
			root.SetActive(true);
			return panel;
		}
	}
}
