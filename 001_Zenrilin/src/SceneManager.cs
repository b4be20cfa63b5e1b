/*
 * Keeps a registry of scene controllers loaded additively and switches which one is active.
 * ChangeScene can show a fade panel first; a coroutine then disables the current controller and
 * waits for it to report inactive. If no controller for the named scene is registered, it loads
 * the scene and waits for the new controller to register through ReferenceScene before enabling
 * it. Enabling may then disable every registered scene that lacks a required tag. ReloadScene and
 * AddAsynchronusScene reuse the same registry and the same wait-for-registration loop.
 */
using UnityEngine;
using System.Collections.Generic;
public class SceneManager:Singleton<SceneManager>
{
	[HideInInspector]
	public SceneController currentSceneController;

	// Scene names for ChangeScene.
	public static class SceneList { public const string GachaScene = "GachaScene", GachaResultScene = "GachaResultScene", NormalGachaAnimationScene = "NormalGachaAnimationScene", PremiumGachaAnimationScene = "PremiumGachaAnimationScene", StoryScene = "StoryScene"; }

	public delegate void SceneEvent();
	public event SceneEvent OnSceneChange;
	
	/// <summary>
	/// Created lazily by the sceneControllerList getter, so code that goes through the property
	/// never sees null.
	/// </summary>
	List<SceneController> _sceneControllerList;
	
	public List<SceneController> sceneControllerList
	{
		get
		{
			if(_sceneControllerList == null)
			{
				_sceneControllerList = new List<SceneController>();			
			}
			return _sceneControllerList;
		}
	}
	
	public void ReferenceScene(SceneController sceneController)
	{

		sceneControllerList.Add(sceneController);
	}
		
	/// <summary>
	/// Removes only the first controller whose sceneName matches, and does nothing if none matches.
	/// </summary>
	public void DereferenceScene(string nameSceneToDestroy) //example ::: nameSceneToDestroy = "PlayOverScene"
	{
		for(int i = 0; i < sceneControllerList.Count; i++)
		{
			if(sceneControllerList[i].sceneName == nameSceneToDestroy)
			{
				sceneControllerList.Remove(sceneControllerList[i]);//list에서 제거해줌
				break;
			}
		}
	}
	/// <summary>
	/// Linear search that returns the first controller with a matching sceneName, or null.
	/// LoadScene relies on that null to decide whether the scene still has to be loaded.
	/// </summary>
	public SceneController GetSceneController(string requestedSceneName)
	{		
		SceneController result = null;
		for (int i=0;i<sceneControllerList.Count;i++)
		{
			if (sceneControllerList[i].sceneName == requestedSceneName)
			{
				result = sceneControllerList[i];
				break;
			}
		}
		return result;
	}
	/// <summary>
	/// Returns the first registered controller whose type is T or derives from T, or null if there
	/// is none.
	/// </summary>
	public T GetSceneController<T>() where T:SceneController
	{		
		T result = null;
		for (int i=0;i<sceneControllerList.Count;i++)
		{
			if (sceneControllerList[i] is T)
			{
				result = sceneControllerList[i] as T;
				break;
			}
		}		
		return result;
	}	
	/// <summary>
	/// With fade, the scene load starts only from the fade panel's first callback, right after
	/// action1, and action2 runs from its second callback. Without fade, both actions are ignored.
	/// </summary>
	public void ChangeScene(string sceneName, bool clearUI = true, bool fade = true, System.Action action1 = null, System.Action action2 = null, bool isStop = false)
	{
		Debug.Log("_____________________________________ " + sceneName);
		if (fade == true)
		{
			FadeInOutPanelManagerUI obj1 = SceneController.sharedUI.Insert<FadeInOutPanelManagerUI>("UI_Panel_FadeInOut", 1100, 1);
			obj1.Init();
			obj1.FadeStart(() =>
			{
				if (action1 != null)
				{
					action1();
				}
				StartCoroutine(LoadScene(sceneName, clearUI));
			},
				() =>
				{
					if (action2 != null)
					{
						action2();
					}
				}, isStop);
		}
		else
		{
			StartCoroutine(LoadScene(sceneName, clearUI));
		}
	}
		
	System.Collections.IEnumerator LoadScene(string sceneName, bool clearUI)
	{
		if(currentSceneController != null)
		{
			currentSceneController.DisableScene(clearUI);
			
			// Waits frame by frame so the old scene finishes disabling before the next one is
			// loaded or enabled.
			while(currentSceneController.isActive)
			{
				yield return null;
			}
		}
		
		if(GetSceneController(sceneName) == null)
		{
			LoadingController.Instance.LoadingOn(0f);
			// The loaded scene's controller is expected to add itself through ReferenceScene. For
			// example, with 3 controllers registered, the loop below waits until there are 4.
			int sceneNumber = sceneControllerList.Count;
			var async = Application.LoadLevelAdditiveAsync(sceneName);
			
			yield return async;
			
			while(sceneNumber + 1 > sceneControllerList.Count)
			{
				yield return null;
			}			
			LoadingController.Instance.LoadingOff();
		}
		
		if(OnSceneChange != null)
		{
			OnSceneChange();
		}
		
		AssetBundleResourceLoader.UnloadAll();
		
		// By this point GetSceneController(sceneName) must find a controller, because EnableScene
		// calls into the result directly.
		EnableScene(sceneName);
				
		yield return new WaitForEndOfFrame();
		
		UIDrawCall.ReleaseInactive();	
		Resources.UnloadUnusedAssets();	
		System.GC.Collect();
	}
	
	public void ReloadScene(bool clearUI)
	{
		StartCoroutine(ReloadSceneCoroutine(clearUI));
	}
	System.Collections.IEnumerator ReloadSceneCoroutine(bool clearUI)
	{
		// The name is captured before disabling. ChangeScene then runs with its default arguments,
		// so the UI is cleared and a fade is shown.
		string currentScene = currentSceneController.sceneName;
		
		currentSceneController.dontKeepInMemory = true;
		currentSceneController.DisableScene(clearUI);
		
		while(currentSceneController.isActive)
		{
			yield return null;
		}		
		yield return null;
		ChangeScene(currentScene);	
	}
	
	void EnableScene(string sceneName)
	{
		currentSceneController = GetSceneController(sceneName);
		
		currentSceneController.EnableScene();
		
		// SceneTag.None means no restriction. Any other tag makes every registered scene that does
		// not carry it get disabled and marked dontKeepInMemory.
		if(currentSceneController.restrictMemoryToSceneTag != SceneTag.None)
		{
			DiscardScenesExceptTagged(currentSceneController.restrictMemoryToSceneTag);
		}
	}
	
	public void DiscardScenesExceptTagged(SceneTag sceneTag)
	{
		// Iterates over a copy, so changes that DisableScene may make to sceneControllerList do
		// not shift the loop.
		List<SceneController> tempSceneControllerList = new List<SceneController>(sceneControllerList);
		
		for(int i = 0; i < tempSceneControllerList.Count; i++)
		{
			bool tagged = false;
			for(int j = 0; j < tempSceneControllerList[i].sceneTags.Length; j++)
			{
				if(tempSceneControllerList[i].sceneTags[j] == sceneTag)
				{
					tagged = true;
				}
			}
			// Disables every scene not carrying the tag, not the others.
			if(!tagged)
			{
				tempSceneControllerList[i].dontKeepInMemory = true;
				tempSceneControllerList[i].DisableScene(false);
			}
		}
	}
	
	public void AddAsynchronusScene(string sceneName)
	{
		StartCoroutine(LoadSceneAsynchonusly(sceneName));
	}
	/// <summary>
	/// Unlike LoadScene, this leaves the current scene running and does not update
	/// currentSceneController or raise OnSceneChange. A scene that is already registered is not
	/// re-enabled.
	/// </summary>
	System.Collections.IEnumerator LoadSceneAsynchonusly(string sceneName)
	{
		if(GetSceneController(sceneName) == null)
		{
			LoadingController.Instance.LoadingOn(0f);
			int sceneNumber = sceneControllerList.Count;
			var async = Application.LoadLevelAdditiveAsync(sceneName);
			
			yield return async;
			
			while(sceneNumber + 1 > sceneControllerList.Count)
			{
				yield return null;
			}			
			Debug.Log("[sceneName] : " + sceneName);
			
			GetSceneController(sceneName).EnableScene();		
			
			LoadingController.Instance.LoadingOff();			
		}
	}		
}
