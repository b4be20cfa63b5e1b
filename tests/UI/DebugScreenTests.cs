using System;
using UnityEngine;
using Xunit;
using static Tests.Fields;

namespace Tests.UI
{
	public class DebugScreenTests : UITest
	{
		// The sound test makes one slider per game variable; moving one sets that CRI game
		// variable to the slider's value and shows it with four decimals.
		[Fact]
		public void SoundTest_SliderSetsItsGameVariable()
		{
			UIManager ui = Scene<SoundTestSceneController>(SceneName.SOUND_TEST_SCENE).sceneUI;
			SoundTestPanelManager panel = Build<SoundTestPanelManager>(ui.gameObject, "UI_Panel_SoundTest");
			panel.SceneMusicButtonBase.AddComponent<SoundTestSceneMusicButton>();
			panel.CharacterVoiceButtonBase.AddComponent<SoundTestSceneCharacterVoiceButton>();
			panel.SceneVoiceButtonBase.AddComponent<SoundTestSceneVoiceButton>();
			SoundTestGameVariableSlider row = panel.GameVariableButtonBase.AddComponent<SoundTestGameVariableSlider>();
			Wire(row);
			row.slider = row.gameObject.AddComponent<UISlider>();
			SoundController sound = Singleton<SoundController>.Instance;
			sound.InitializeGameVariable();
			panel.gameObject.SetActive(true);
			EngineHost.RunFrame();

			SoundTestGameVariableSlider slider = panel.GameVariable_List.transform.Find("BattleResult_WinRate_Slider").GetComponent<SoundTestGameVariableSlider>();
			slider.slider.value = 0.25f;
			slider.SetSlider();
			Assert.Equal(0.25f, sound.GetGameVariable(SoundConst.GameVariable.BattleResult_WinRate));
			Assert.Equal(0f, sound.GetGameVariable(SoundConst.GameVariable.BattleEffect_ChargeShot));
			Assert.Equal("0.2500", slider.label_VariableValue.text);
		}

		/// <summary>
		/// The time debug scene enabled through SceneManager with its panel (six inputs) registered,
		/// for a signed-in user; EnableScene pushes the panel and Init fills the inputs.
		/// </summary>
		TimeDebugPanelManager TimeDebug()
		{
			SignUp();
			Load(new UserinfoConnection().GetActionListenerUserBaseData());
			UIManager ui = Scene<TimeDebugSceneController>(SceneName.TIME_DEBUG_SCENE).sceneUI;
			TimeDebugPanelManager panel = Register<TimeDebugPanelManager>(ui, "UI_Panel_TimeDebug");
			foreach (string input in new[] { "yearInput", "monthInput", "dayInput", "hourInput", "minuteInput", "secondInput" })
			{
				Set(panel, input, Child(panel.gameObject, input).AddComponent<UIInput>());
			}
			ChangeTo(SceneName.TIME_DEBUG_SCENE);
			return panel;
		}

		static void Enter(TimeDebugPanelManager panel, params int[] fields)
		{
			string[] inputs = { "yearInput", "monthInput", "dayInput", "hourInput", "minuteInput", "secondInput" };
			for (int i = 0; i < inputs.Length; i++)
			{
				Get<UIInput>(panel, inputs[i]).value = fields[i].ToString();
			}
		}

		// Button1 stores in PlayerPrefs "TimeDebug" the minutes from the device clock to the
		// entered time (a day ahead: 1440, less the clock's part of a second), and SystemManager.Now
		// is then at that time; Button2 deletes it and Now is back at the device clock.
		[Fact]
		public void TimeDebug_StoresMinutesToTheEnteredTime()
		{
			TimeDebugPanelManager panel = TimeDebug();
			Assert.Equal(DateTime.Now.Year.ToString(), Get<UIInput>(panel, "yearInput").value);

			DateTime t = DateTime.Now.AddDays(1);
			Enter(panel, t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);
			Press(panel, "Button1");
			Assert.InRange(double.Parse(PlayerPrefs.GetString("TimeDebug")), 1440 - 0.02, 1440);
			Assert.InRange((Singleton<SystemManager>.Instance.Now - t).TotalSeconds, -1, 1);

			Press(panel, "Button2");
			Assert.False(PlayerPrefs.HasKey("TimeDebug"));
			Assert.InRange((Singleton<SystemManager>.Instance.Now - DateTime.Now).TotalSeconds, -1, 1);
		}

		// Rule: an impossible date (February 30) throws before anything is stored.
		[Fact]
		public void TimeDebug_ImpossibleDateStoresNothing()
		{
			TimeDebugPanelManager panel = TimeDebug();
			Enter(panel, 2030, 2, 30, 12, 0, 0);
			Press(panel, "Button1");
			Assert.False(PlayerPrefs.HasKey("TimeDebug"));
		}

		// The character debug screen takes the character ids from the names in the saved
		// bundle list; the stories' art (Data/stories.json, Character_Adventure_1001) gives its
		// adventure tab the id 1001.
		[Fact]
		public void CharacterDebug_ListsTheAdventureIdsOfTheBundleList()
		{
			SignUp();
			DownloadArt();
			UIManager ui = Scene<CharacterDebugSceneController>(SceneName.CHARACTER_TEST_SCENE).sceneUI;
			CharacterDebugPanelManager panel = Register<CharacterDebugPanelManager>(ui, "UI_Panel_CharacterDebug");
			Set(panel, "indexInputID", Child(panel.gameObject, "indexInputID").AddComponent<UIInput>());
			ChangeTo(SceneName.CHARACTER_TEST_SCENE);

			Assert.True(RunUntil(() => Get<int[]>(panel, "adventureIDs") != null));
			Assert.Equal(new[] { 1001 }, Get<int[]>(panel, "adventureIDs"));
		}

		// The caching screen totals the sizes in the saved asset bundle list and totals it
		// again on update.
		[Fact]
		public void CachingDebug_TotalsTheSavedBundleSizes()
		{
			AssetBundleViewModel list = new AssetBundleViewModel();
			list.versioned = 12;
			list.AssetBundles = new[] { Bundle(1000000), Bundle(234567) };
			Assert.True(AssetBundleSettings.SaveAssetBundleList(list));
			AssetBundleSettings.LoadSavedAssetBundleList();
			UIManager ui = Scene<CachingDebugSceneController>(SceneName.CACHING_DEBUG_SCENE).sceneUI;
			CachingDebugPanelManager panel = Build<CachingDebugPanelManager>(ui.gameObject, "UI_Panel_CachingDebug");
			panel.gameObject.SetActive(true);
			EngineHost.RunFrame();

			Assert.EndsWith("12", Get<UILabel>(panel, "Label_NowAssetBundle_Value").text);
			Assert.Equal("1,234,567 [Byte]", Get<UILabel>(panel, "Label_SavedAssetBundle_Value").text);

			AssetBundleSettings.SavedAssetBundleList.AssetBundles = new[] { Bundle(1000000), Bundle(234567), Bundle(765433) };
			Press(panel, "Button_CachingUpdate");
			Assert.Equal("2,000,000 [Byte]", Get<UILabel>(panel, "Label_SavedAssetBundle_Value").text);
		}

		static AssetBundleResourceViewModel Bundle(long size)
		{
			AssetBundleResourceViewModel bundle = new AssetBundleResourceViewModel();
			bundle.size = size;
			return bundle;
		}
	}
}
