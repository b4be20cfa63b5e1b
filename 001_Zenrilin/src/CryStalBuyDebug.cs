/*
 * Pushes the crystal purchase panel onto the debug scene's UI and runs its Init.
 */
using UnityEngine;

public class CryStalBuyDebug : MonoBehaviour {

	public void EventStart(){
		CrystalBuyPanelManager _crystal_buy = Singleton <DebugScene>.Instance.sceneUI.Push<CrystalBuyPanelManager>("UI_Panel_CrystalBuy",1);
		_crystal_buy.Init();
	}
}
