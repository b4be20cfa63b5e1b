/*
 * Debug entry that requests the guest user list. Once the request succeeds, it pushes the
 * departure panel with the first returned guest; a failure only logs.
 */
using UnityEngine;

public class QuestStartingSceneDebug : MonoBehaviour {
	
	public void EventStart(){

		var connection = new QuestConnection();

		//コネクションセットアップ
		Singleton<ServerDataController> .Instance.InitConnectionList();
		Singleton<ServerDataController> .Instance.AddActionListener(connection.GetActionListenerGetGuestUsers(), () => {
			
			var view = Singleton<DebugScene>.Instance.sceneUI.Push<QuestStartingPanelManager>("UI_Panel_QuestStarting", 1);
			// The response must hold at least one guest for index 0.
			view.Init(Singleton<SystemManager>.Instance.masterData.QuestGuestUsers.QuestGuestUser[0]);
			
		}, ()=> { Debug.Log("GuestSelectSceneDebug Error"); });
		
		//通信開始
		StartCoroutine(Singleton<ServerDataController> .Instance.ExecuteThread());
	}
}
