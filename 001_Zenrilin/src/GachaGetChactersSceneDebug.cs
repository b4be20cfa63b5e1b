/*
 * Debug entry point that opens the gacha results panel without the normal flow. EventStart clears
 * the connection list, then queues a gacha master request, a gacha execute request, and a pair of
 * user base and equipped-character requests, and starts the queue. GachaExecute is the success
 * callback for the user-data pair. It selects the first gacha master entry, sets normal mode, then
 * pushes and initializes the results panel with the stored gacha result and no end callback.
 */
using UnityEngine;

public class GachaGetChactersSceneDebug : MonoBehaviour {

	public void EventStart() {
		Singleton<ServerDataController>.Instance.InitConnectionList();
		Singleton<ServerDataController>.Instance.AddActionListener(
			new MasterConnection().GetActionListenerGachaMaster(),
			null,
			null
		);
		Singleton<ServerDataController>.Instance.AddActionListener(
			new GachaConnection().GetActionListenerExecute(100, 1, 10),
			()=>{},
			()=>{
				Debug.LogError("Connection Error");
			}
		);

		UserinfoConnection userinfo = new UserinfoConnection();
		var listener0 = userinfo.GetActionListenerUserBaseData();
		var listener1 = userinfo.GetActionListenerUserEquipCharacterData();
		Singleton<ServerDataController>.Instance.AddActionListeners(
			new ActionListener[]{listener0, listener1},			
			GachaExecute, 
			()=>{
				Debug.LogError("Connection Error");
			}
		);
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0f));
	}

	void GachaExecute() {
		// Index 0 requires the gacha master list to be non-empty.
		Singleton<SystemManager>.Instance.SelectGacha = Singleton<SystemManager>.Instance.masterData.GachaMaster[0];
		Singleton<SystemManager>.Instance.GachaMode = GachaIndexPanelManager.Mode.Normal;
		GachaGetChactersPanelManager panel = Singleton<DebugScene>.Instance.sceneUI.Push<GachaGetChactersPanelManager>("UI_Panel_GachaGetChacters", 1);
		panel.Init(GachaIndexPanelManager.Mode.Normal, Singleton<SystemManager>.Instance.GachaResult, null);
	}
}
