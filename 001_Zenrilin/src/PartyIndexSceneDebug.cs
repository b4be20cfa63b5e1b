/*
 * Debug entry that shows the global header, passes false to SetFooter and opens the party index
 * with the default deck.
 */
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;


public class PartyIndexSceneDebug : MonoBehaviour {



	public void EventStart(){

		var gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		gm.SetHeader();
		gm.SetFooter(false);

		var info = Singleton<DebugScene>.Instance.sceneUI.Push<PartyIndexPanelManager>("UI_Panel_PartyIndex", 1);
		info.Init();

	}

}
