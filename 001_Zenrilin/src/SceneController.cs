using UnityEngine;
using System.Collections;

public class SceneController : ExtendedMonoBehaviour
{
	public static UIManager sharedUI;

	// Tween groups of the panels a scene shows: Window pushes in, Sheet pops out.
	public static class Order { public const int Window = 1; public const int Sheet = 2; }
	// Tween group of the panels pushed when a UIManager starts.
	public static class PlayMode { public const int Single = 1; }
	// Tween groups a panel enters (PanelType) and leaves (PopType) with.
	public static class PanelType { public const int Upper1 = 1; }
	public static class PopType { public const int Fast = 2; }

	[HideInInspector]
	public bool isActive = false;
	[HideInInspector]
	public string sceneName { get; private set; }

	public UIManager sceneUI;
	public SceneTag[] sceneTags;

	public bool alwaysActive; // if true, disregard SceneManager when enabling/disabling
	public bool dontKeepInMemory; // if true, unload when disabling

	[HideInInspector]
	public SceneTag restrictMemoryToSceneTag;
	[HideInInspector]
	public int startTweenGroup = 1;
	[HideInInspector]
	public int exitTweenGroup = 2;
	
	protected virtual void Start ()
	{
		sceneName = gameObject.name;
		Debug.Log("Start of: " + name);
		// sceneName is the GameObject name, and SceneManager later dereferences the scene by that
		// name.
		Singleton<SceneManager>.Instance.ReferenceScene(this);
	}
	
	public virtual void EnableScene ()
	{
		Debug.Log("Init of: " + name);
		if (!alwaysActive)
			gameObject.SetActive(true);
		isActive = true;
		sceneUI.Init(sceneName, startTweenGroup);
	}
	
	public virtual void DisableScene ( bool clearUI )
	{
		// Format runs before any hiding, whether it is immediate or faded.
		Format();
		// A coroutine cannot start on an inactive object, so an inactive scene is handled at once,
		// without the exit fade.
		if (this.gameObject.activeInHierarchy)
			StartCoroutine(DisableSceneCoroutine(clearUI));
		else
			DisableSceneNow();
	}

	protected void DisableSceneNow ()
	{
		if (!alwaysActive)
			isActive = false;
		// Only scenes marked dontKeepInMemory are unloaded; all others are left as they are.
		if (dontKeepInMemory)
		{
			Singleton<SceneManager>.Instance.DereferenceScene(sceneName);
			Destroy(this.gameObject);
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}

	protected virtual void Format ()
	{
		Debug.Log("Format of: " + name);
	}

	private IEnumerator DisableSceneCoroutine ( bool clearUI )
	{
		// alwaysActive scenes are never hidden or unloaded here, and isActive stays true.
		if (!alwaysActive)
		{
			if (clearUI)
				sceneUI.Clear(exitTweenGroup);
			
			// Waits until every global UI fade has finished, not only this scene's, before hiding
			// the object.
			while (UIManager.globalFadeCount > 0)
				yield return null;
			 
			isActive = false;
			this.gameObject.SetActive(false);
			Debug.Log("Disabled scene: " + name);

			if (dontKeepInMemory)
			{
				Singleton<SceneManager>.Instance.DereferenceScene(sceneName);
				Destroy(this.gameObject);
			}
		}
	}
}
