/*
 * Opens and initializes the mansion area panel from the debug scene.
 */
using UnityEngine;

public class MansionAreaSceneDebug : MonoBehaviour {

	public void EventStart()
	{
		var masterPanel = Singleton<DebugScene>.Instance.sceneUI.Push<MansionAreaPanelManager>("UI_Panel_MansionArea");
		masterPanel.Init();
	}

}
