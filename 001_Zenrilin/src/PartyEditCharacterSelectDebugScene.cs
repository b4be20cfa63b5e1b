/*
 * Debug entry: initialises the party button first, since the select panel reads its deck, then
 * opens character select for slot 1.
 */
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;


public class PartyEditCharacterSelectDebugScene : MonoBehaviour {

	public ButtonPartyChange buttonPartyChange;

	public void EventStart(){

		buttonPartyChange.Init();
	
		var info = Singleton<DebugScene>.Instance.sceneUI.Push<PartyEditCharacterSelectPanelManager>("UI_Panel_PartyEditCharacterSelect", 1);
		info.Init(1, buttonPartyChange, false); 
		
	}

}
