using GameServer;
using UnityEngine;
using Xunit;
using static Tests.Server.SceneParts;

namespace Tests.Server
{
	public class TitleTests : ServerTest
	{
		// Title: a new player presses Initial; the title chain registers, loads the user and
		// the masters, and ends in the tutorial's first scene.
		[Fact]
		public void Title_InitialRegistersLoadsDataAndStartsTutorial()
		{
			GameObject button;
			TitlePanelManager title = TitlePanelWithButton("Button_Initial", out button);
			EngineHost.RunFrame();
			Assert.True(title.InitialButton.activeSelf);
			Assert.False(title.LoginButton.activeSelf);

			button.SendMessage("OnClick");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "TutorialStartScene", 4000));

			UserState user = Server.FindUser(System.UserSetting.UserId);
			Assert.NotNull(user);
			Assert.Equal(user.GameId, System.UserSetting.GameId);
			Assert.Equal((long)user.UserBase["GachaPoint"], System.masterData.UserBase.GachaPoint);
			Assert.NotNull(System.masterData.UserDeviceToken);
			// Data/gamestandard.json: AssetBundleRevision 1.
			Assert.Equal(1, System.masterData.GameStandardMaster.AssetBundleRevision);
		}

		// Title: a player past the tutorial starts the app again; the title offers Login,
		// which signs in with the saved ids, takes the day's login gift and ends at home.
		[Fact]
		public void Title_LoginTakesLoginGiftAndGoesHome()
		{
			UserState user = SignUp();
			Assert.True(Execute(new TutorialConnection().GetActionListenerEnd()));
			string oldSession = user.SessionToken;
			int gifts = user.Gifts.Count;
			RestartClient();

			GameObject button;
			TitlePanelManager title = TitlePanelWithButton("Button_Login", out button);
			EngineHost.RunFrame();
			Assert.True(title.LoginButton.activeSelf);
			Assert.False(title.InitialButton.activeSelf);
			button.SendMessage("OnClick");
			Assert.True(RunUntil(() => BaseScene.CurrentScene == "HomeScene", 4000));

			Assert.NotEqual(oldSession, System.UserSetting.SessionToken);
			Assert.Equal(user.SessionToken, System.UserSetting.SessionToken);
			// Data/logingifts.json: one login gift a day, which arrives as a gift.
			Assert.Single(System.masterData.LoginGift);
			Assert.Equal(gifts + 1, user.Gifts.Count);
		}

		/// <summary>
		/// The title panel as the title scene holds it: TitlePanelManager with its labels and buttons,
		/// and one button widget with the given name.
		/// </summary>
		static TitlePanelManager TitlePanelWithButton(string buttonName, out GameObject button)
		{
			GameObject root = new GameObject("UI_Panel_Title");
			root.SetActive(false);
			root.AddComponent<UIPanel>();
			TitlePanelManager title = root.AddComponent<TitlePanelManager>();
			title.ProgressLabel = Child<UILabel>(root, "Label_Progress");
			title.FileNumLabel = Child<UILabel>(root, "Label_FileNum");
			title.LoginButton = Child<UILabel>(root, "Button_Login").gameObject;
			title.InitialButton = Child<UILabel>(root, "Button_Initial_Base").gameObject;
			title.Label_Version_Value = Child<UILabel>(root, "Label_Version_Value").gameObject;
			title.Label_GameID_Base = Child<UILabel>(root, "Label_GameID_Base").gameObject;
			title.Label_GameID_Value = Child<UILabel>(root, "Label_GameID_Value").gameObject;
			UIWidgetActionButton widget = Child<UIWidgetActionButton>(root, buttonName);
			widget.muted = true;
			root.SetActive(true);
			button = widget.gameObject;
			return title;
		}
	}
}
