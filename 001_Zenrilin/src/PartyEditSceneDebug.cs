/*
 * Debug entry that opens the party edit panel on deck 1.
 */
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;


public class PartyEditSceneDebug : MonoBehaviour {

	public void EventStart(){

		var info = Singleton<DebugScene>.Instance.sceneUI.Push<PartyEditPanelManager>("UI_Panel_PartyEdit", 1);
		info.Init(1); 

	}

}
