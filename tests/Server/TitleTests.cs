using GameServer;
using UnityEngine;
using Xunit;

namespace Tests.Server
{
	public class TitleTests : ServerTest
	{
		// Job 1 (title): a new player presses Initial; the title chain registers, loads the user and
		// the masters, and ends in the tutorial's first scene.
		[Fact]
		public void Title_InitialRegistersLoadsDataAndStartsTutorial()
		{
			global::System.IO.File.WriteAllText("/tmp/tserver1-log.txt", ""); EngineHost.LogSink = m => global::System.IO.File.AppendAllText("/tmp/tserver1-log.txt", m + "\n");
			GameObject button = TitlePanelWithButton("Button_Initial");
			EngineHost.RunFrame();

			button.SendMessage("OnClick");
			bool reached = RunUntil(() => BaseScene.CurrentScene == "TutorialStartScene", 4000);
			Debug.Log("DBG downloader null=" + (System.AssetBundleDownloader == null) + " count=" + Object.FindObjectsOfType<SystemManager>().Length + " gs=" + (System.masterData.GameStandardMaster == null) + " saved=" + (AssetBundleSettings.SavedAssetBundleList == null));
			Assert.True(reached);

			UserState user = Server.FindUser(System.UserSetting.UserId);
			Assert.NotNull(user);
			Assert.Equal(user.GameId, System.UserSetting.GameId);
			Assert.Equal((long)user.UserBase["GachaPoint"], System.masterData.UserBase.GachaPoint);
			Assert.NotNull(System.masterData.UserDeviceToken);
			Assert.NotNull(System.masterData.GameStandardMaster);
		}

		/// <summary>
		/// The title panel as the title scene holds it: TitlePanelManager with its labels and buttons,
		/// and one button widget with the given name. Returns the button.
		/// </summary>
		static GameObject TitlePanelWithButton(string buttonName)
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
			UIWidgetActionButton button = Child<UIWidgetActionButton>(root, buttonName);
			button.muted = true;
			root.SetActive(true);
			return button.gameObject;
		}

		static T Child<T>(GameObject parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go.AddComponent<T>();
		}
	}
}
