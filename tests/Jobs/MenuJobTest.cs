using GameServer;
using UnityEngine;
using Xunit;
using static Tests.Fields;

namespace Tests.Jobs
{
	public class MenuJobTest : JobTest
	{
		// Rename and its rule: ChangeNamePanelManager sends /menu/changenickname for 1 to
		// 9 characters, refreshes the user base and returns to the contract menu; a longer name gets
		// the dialog and is not sent.
		[Theory]
		[InlineData("Sakura", "Sakura", null)]
		[InlineData("Sakuranbo1", "", "入力されている文字が9文字を超えています")]
		public void Menu_RenameSendsNamesOfOneToNineCharacters(string typed, string nameAfter, string dialogText)
		{
			UserState user = SignUp();
			UIManager menuUI = OpenMenu();
			ChangeNamePanelManager rename = Register<ChangeNamePanelManager>(menuUI, "UI_Panel_ChangeName");
			UIInput input = Build<UIInput>(rename.gameObject, "labelName");
			input.gameObject.SetActive(true);
			Set(rename, "labelName", input);
			rename.transform.Find("button_ok").gameObject.AddComponent<BoxCollider>();
			ContractPanelManager contract = Register<ContractPanelManager>(menuUI, "UI_Panel_Contract");
			SimplePanelManager dialog = Register<SimplePanelManager>(SceneController.sharedUI, "UI_Panel_Simple");
			menuUI.Push<ChangeNamePanelManager>("UI_Panel_ChangeName").Init();

			input.value = typed;
			rename.OnDeselectInput();
			Press(rename, "ButtonOK");
			WaitForLoading();

			Assert.Equal(nameAfter, (string)user.UserBase["NickName"]);
			Assert.Equal(nameAfter, System.masterData.UserBase.NickName);
			Assert.Equal(dialogText == null, contract.isActive);
			Assert.Equal(dialogText != null, dialog.isActive);
			if (dialogText != null)
			{
				Assert.Equal(dialogText, Text(dialog, "messageLabel"));
			}
		}

		// Invite: the invitation panel shows the player's own code (/menu/getinvitecode);
		// another player's code entered there (/menu/InputInviteCode) brings the reward as a gift,
		// to both: the inviter, signed in again, finds it and one invite less.
		[Fact]
		public void Menu_InviteCodeOfAnotherPlayerBringsTheRewardGift()
		{
			UserState inviter = SignUp();
			UserState user = SignUp();
			UIManager menuUI = OpenMenu();
			InvitationAndCampaignPanelManager list = Register<InvitationAndCampaignPanelManager>(menuUI, "UI_Panel_InvitationAndCampaign");
			InvitationPanelManager invitation = Register<InvitationPanelManager>(menuUI, "UI_Panel_Invitation");
			UIInput input = Build<UIInput>(invitation.gameObject, "input");
			input.gameObject.SetActive(true);
			Set(invitation, "input", input);
			Set(invitation, "iconGrid", Build<UIGrid>(invitation.gameObject, "iconGrid"));
			SimplePanelManager dialog = Register<SimplePanelManager>(SceneController.sharedUI, "UI_Panel_Simple");
			menuUI.Push<InvitationAndCampaignPanelManager>("UI_Panel_InvitationAndCampaign").Init();

			Press(list, "Button_Invation");
			Assert.True(RunUntil(() => invitation.isActive));
			Assert.Equal("あなたの招待コード：INV100000002", Text(invitation, "IdLabel"));
			Assert.Equal("あと10人招待できます", Text(invitation, "Label_Num2"));

			input.value = inviter.InviteCode;
			Press(invitation, "Button_Input");
			Assert.True(RunUntil(() => dialog.isActive));
			Assert.Equal("招待コードが正しく入力されました\nギフトに『5 crystals』が届きました", Text(dialog, "messageLabel"));
			Assert.True(user.InviteCodeEntered);
			Assert.Equal("INV100000001", (string)user.Gifts.Last["GiftParams"]);
			// The gift list is fetched again on the next visit.
			Assert.Null(System.masterData.UserGiftsInfo);

			System.UserSetting.UUID = inviter.UUID;
			System.UserSetting.GameId = inviter.GameId;
			Load(new LoginConnection().ApplicationStartLogin(System.UserSetting), new MenuConnection().GetActionListenerGetInvite(), new GiftConnection().GetActionListenerGetUserGifts());
			Assert.Equal(9, System.masterData.InviteCodeViewMode.RemainingNum);
			Assert.Contains(System.masterData.UserGiftsInfo.UserGift, x => x.GiftCategory == 3 && x.GiftParams == "INV100000001" && x.GiftItems[0].ItemNum == 5);
		}

		// Serial code: the campaign panel sends the typed code (/menu/inputserialcode); a
		// known code (Data/serialcodes.json) brings its gift, and on success the gift list is dropped
		// so the next visit fetches the new gift. The code is used up: sent again, it is refused.
		[Fact]
		public void Menu_SerialCodeIsSentAndTheGiftListIsFetchedAgain()
		{
			UserState user = SignUp();
			int gifts = user.Gifts.Count;
			Load(new GiftConnection().GetActionListenerGetUserGifts());
			UIManager menuUI = OpenMenu();
			InvitationAndCampaignPanelManager list = Register<InvitationAndCampaignPanelManager>(menuUI, "UI_Panel_InvitationAndCampaign");
			InvitationInputPanelManager serial = Register<InvitationInputPanelManager>(menuUI, "UI_Panel_InvitationInput");
			UIInput input = Build<UIInput>(serial.gameObject, "input");
			input.gameObject.SetActive(true);
			Set(serial, "input", input);
			SimplePanelManager dialog = Register<SimplePanelManager>(SceneController.sharedUI, "UI_Panel_Simple");
			menuUI.Push<InvitationAndCampaignPanelManager>("UI_Panel_InvitationAndCampaign").Init();

			Press(list, "Button_Campaign");
			Assert.True(serial.isActive);
			Assert.Equal("シリアルコードを入力してください", Text(serial, "confirmLabel"));
			input.value = "SERIAL-0001";
			Press(serial, "Button_OK");
			Assert.True(RunUntil(() => dialog.isActive));
			Assert.Equal("シリアルコードが正しく入力されました\nギフトにプレゼントが届きました", Text(dialog, "messageLabel"));
			Assert.Null(System.masterData.UserGiftsInfo);
			Assert.Equal(gifts + 1, user.Gifts.Count);
			Assert.Equal(5, (int)user.Gifts.Last["GiftItems"][0]["ItemNum"]);

			ActionListener again = new MenuConnection().GetActionListenerInputSerialCode("SERIAL-0001");
			Assert.False(Execute(again));
			Assert.Equal("This serial code can not be used.", again.Message);
			Assert.Equal(gifts + 1, user.Gifts.Count);
		}

		// Settings: the volume sliders save MusicVolume, EffectVolume and VoiceVolume in
		// PlayerPrefs through the sound controllers; the event toggle sends /user/setdevicetoken
		// with its flag and reads the token back.
		[Fact]
		public void Menu_SettingsSaveTheVolumesAndSendThePushFlag()
		{
			UserState user = SignUp();
			Load(new UserinfoConnection().GetActionListenerGetDeviceToken());
			UIManager menuUI = OpenMenu();
			SystemSettingPanelManager settings = Register<SystemSettingPanelManager>(menuUI, "UI_Panel_SystemSetting");
			ChangeToggle toggle = Build<ChangeToggle>(settings.gameObject, "Toggle_Event");
			toggle.enableButton = Build<UIButton>(toggle.gameObject, "Enable");
			toggle.disableButton = Build<UIButton>(toggle.gameObject, "Disable");
			toggle.gameObject.SetActive(true);
			UISlider music = Slider(settings, "Slider_BGM", "OnBGMSliderChange");
			UISlider effect = Slider(settings, "Slider_SE", "OnSESliderChange");
			UISlider voice = Slider(settings, "Slider_Voice", "OnVoiceSliderChange");
			menuUI.Push<SystemSettingPanelManager>("UI_Panel_SystemSetting").Init();

			// Nothing saved yet: full volume; the server's token is disabled (Data/user.json).
			Assert.Equal(1f, music.value);
			Assert.False(toggle.IsEnable());

			music.value = 0.25f;
			effect.value = 0.5f;
			voice.value = 0.75f;
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("MusicVolume"));
			Assert.Equal(0.5f, PlayerPrefs.GetFloat("EffectVolume"));
			Assert.Equal(0.75f, PlayerPrefs.GetFloat("VoiceVolume"));
			Assert.Equal(0.25f, Singleton<SoundController>.Instance.Music.GetVolume());

			// The toggle's enable button: ChangeToggle.Enable, then the panel's ToggleEventAction.
			toggle.Enable();
			settings.ToggleEventAction();
			Assert.True(RunUntil(() => System.masterData.UserDeviceToken.Enable));
			Assert.True((bool)user.DeviceToken["Enable"]);
		}

		/// <summary>
		/// The menu scene's UI, under the global menu, for a user whose base is loaded.
		/// </summary>
		static UIManager OpenMenu()
		{
			Load(new UserinfoConnection().GetActionListenerUserBaseData());
			Menu();
			return Scene<MenuSceneController>("MenuScene").sceneUI;
		}

		/// <summary>
		/// A settings slider found by name, whose onChange calls the panel's handler.
		/// </summary>
		static UISlider Slider(SystemSettingPanelManager settings, string name, string handler)
		{
			UISlider slider = Build<UISlider>(settings.gameObject, name);
			slider.onChange.Add(new EventDelegate(settings, handler));
			slider.gameObject.SetActive(true);
			return slider;
		}
	}
}
