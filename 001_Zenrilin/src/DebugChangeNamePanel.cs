/*
 * Debug hook that pushes the change-name panel onto the debug scene's UI and calls Init on it.
 */
using UnityEngine;

public class DebugChangeNamePanel : MonoBehaviour {

	public void EventStart(){
		ChangeNamePanelManager ui = Singleton<DebugScene>.Instance.sceneUI.Push<ChangeNamePanelManager>("UI_Panel_ChangeName",1);
		ui.Init();
	}

}
