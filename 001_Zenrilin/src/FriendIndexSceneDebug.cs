/*
 * Debug entry point: EventStart sets up the global header, hides the footer, and pushes and
 * initializes the friend index panel on DebugScene's sceneUI.
 */
using UnityEngine;

public class FriendIndexSceneDebug : MonoBehaviour
{
	
	// Use this for initialization
	public void EventStart ()
	{
		GlobalMenuSceneController global_menu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		global_menu.SetHeader();
		global_menu.SetFooter(false);

		FriendIndexPanelManager friendIndex = Singleton<DebugScene>.Instance.sceneUI.Push<FriendIndexPanelManager>("UI_Panel_FriendIndex", 1);
		friendIndex.Init();
	}
}
