using UnityEngine;
using Xunit;
using static Tests.Fields;

namespace Tests.UI
{
	public class SceneChangeTests : UITest
	{
		// ChangeScene disables the current scene, loads the next through the engine and
		// makes its controller current.
		[Fact]
		public void SceneChange_NewControllerCurrentOldDisabled()
		{
			SceneController splash = ChangeTo(SceneName.SPLASH_SCENE);
			Assert.IsType<SplashSceneController>(splash);

			SceneController caching = ChangeTo(SceneName.CACHING_DEBUG_SCENE);
			Assert.IsType<CachingDebugSceneController>(caching);
			Assert.True(caching.isActive);
			Assert.False(splash.isActive);
			Assert.False(splash.gameObject.activeSelf);
		}

		// Rule: a scene whose controller is still listed is enabled again, not loaded a second time.
		[Fact]
		public void SceneChange_BackToAKeptSceneReenablesIt()
		{
			SceneController splash = ChangeTo(SceneName.SPLASH_SCENE);
			SceneController caching = ChangeTo(SceneName.CACHING_DEBUG_SCENE);

			Assert.Same(splash, ChangeTo(SceneName.SPLASH_SCENE));
			Assert.Equal(2, Singleton<SceneManager>.Instance.sceneControllerList.Count);
			Assert.True(splash.gameObject.activeSelf);
			Assert.False(caching.isActive);
		}

		// The fade's first callback runs on a black screen, before the load it starts; the
		// second once the screen is clear again, a fade time (0.3 s) later.
		[Fact]
		public void Fade_FirstCallbackOnBlackBeforeLoadSecondOnClear()
		{
			UIWidget screen = Get<UIWidget>(SceneController.sharedUI.Find<FadeInOutPanelManagerUI>(), "fadeSprite");
			float start = Time.realtimeSinceStartup, firstAt = -1f, secondAt = -1f, firstAlpha = -1f, secondAlpha = -1f;
			string sceneAtFirst = "?";
			Singleton<SceneManager>.Instance.ChangeScene(SceneName.SPLASH_SCENE, true, true,
				() => { firstAt = Time.realtimeSinceStartup; firstAlpha = screen.alpha; sceneAtFirst = BaseScene.CurrentScene; },
				() => { secondAt = Time.realtimeSinceStartup; secondAlpha = screen.alpha; });

			Assert.True(RunUntil(() => secondAt >= 0f, 100));
			Assert.Equal(1f, firstAlpha);
			Assert.Null(sceneAtFirst);
			Assert.True(firstAt - start >= 0.3f - 0.001f);
			Assert.Equal(0f, secondAlpha);
			Assert.True(secondAt - firstAt >= 0.3f - 0.001f);
			Assert.True(RunUntil(() => SceneController.sharedUI.displayedPanelCount == 0, 10));
			Assert.Equal(SceneName.SPLASH_SCENE, BaseScene.CurrentScene);
		}

		// Rule: with isStop the screen stays black after the first callback, the scene loading
		// unseen, until FadeEnd lets it clear.
		[Fact]
		public void Fade_HeldBlackUntilFadeEnd()
		{
			FadeInOutPanelManagerUI fade = SceneController.sharedUI.Find<FadeInOutPanelManagerUI>();
			bool cleared = false;
			Singleton<SceneManager>.Instance.ChangeScene(SceneName.SPLASH_SCENE, true, true, null, () => cleared = true, true);

			Assert.True(RunUntil(() => BaseScene.CurrentScene == SceneName.SPLASH_SCENE, 100));
			EngineHost.RunFrames(30);
			Assert.False(cleared);
			Assert.Equal(1f, Get<UIWidget>(fade, "fadeSprite").alpha);

			fade.FadeEnd();
			Assert.True(RunUntil(() => cleared, 20));
			Assert.False(fade.fading_flg);
		}
	}
}
