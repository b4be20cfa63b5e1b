/*
 * Debug entry point: fetches the friends from the server and, on success, pushes and initializes
 * the list panel on DebugScene's sceneUI.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.User;

public class FriendListSceneDebug : MonoBehaviour
{

	// Use this for initialization
	public void EventStart ()
	{
		Singleton<ServerDataController>.Instance.InitConnectionList();
		FriendConnection friendConnection = new FriendConnection();
		Singleton<ServerDataController>.Instance.AddActionListener(
			friendConnection.GetActionListenerGetUserFriends(),
			() => {
				FriendListPanelManager friendList = Singleton<DebugScene>.Instance.sceneUI.Push<FriendListPanelManager>("UI_Panel_FriendList" , 1);
				friendList.Init();
			} , () => {
				Debug.Log("FriendIndexPanelManager Connection Error");
			}
		);
		// ExecuteThread is started only after the listener is added, matching the order the friend
		// panels use.
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread (0f));
	}
}
