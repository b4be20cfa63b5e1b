/*
 * Debug entry that requests the gacha master through ServerDataController and, once the request
 * completes, pushes and initialises the default gacha panel.
 */
using UnityEngine;

public class DefaultGachaSceneDebug : MonoBehaviour {
	
	public void EventStart() {
		Singleton<AsyncImageDownload>.Instance.Init();
		
		Singleton<ServerDataController>.Instance.InitConnectionList();
		Singleton<ServerDataController>.Instance.AddActionListener(new MasterConnection().GetActionListenerGachaMaster(), () => {
			DefaultGachaPanelManagerUI panel = Singleton<DebugScene>.Instance.sceneUI.Push<DefaultGachaPanelManagerUI>("UI_Panel_DefaultGacha");
			panel.Init();
		}, null);
		
		// The queued listener fires only after this coroutine runs the connection.
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
	}
}
