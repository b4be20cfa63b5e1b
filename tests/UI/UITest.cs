using System;
using System.Reflection;
using Tests.Jobs;
using Xunit;

namespace Tests.UI
{
	/// <summary>
	/// A screen test: JobTest's base scene against the server stand-in, plus what a screen test
	/// reads back from the panels (a widget the panel keeps private) and the scene changes it waits on.
	/// </summary>
	public abstract class UITest : JobTest
	{
		/// <summary>
		/// Reads an inspector field the code keeps private or protected.
		/// </summary>
		protected static T Get<T>(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null)
				{
					return (T)f.GetValue(target);
				}
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}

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
