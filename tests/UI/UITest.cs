using Tests.Jobs;
using Xunit;

namespace Tests.UI
{
	/// <summary>
	/// A screen test: JobTest's base scene against the server stand-in, plus the scene changes it
	/// waits on.
	/// </summary>
	public abstract class UITest : JobTest
	{
		/// <summary>
		/// SceneManager.ChangeScene with its defaults, then frames until that scene is current and
		/// the fade has left the shared UI's rack.
		/// </summary>
		protected static SceneController ChangeTo(string sceneName)
		{
			Singleton<SceneManager>.Instance.ChangeScene(sceneName);
			Assert.True(RunUntil(() => BaseScene.CurrentScene == sceneName && SceneController.sharedUI.displayedPanelCount == 0, 300));
			return Singleton<SceneManager>.Instance.currentSceneController;
		}
	}
}
