/*
 * Debug entry that pushes the area panel for the first world in the master data, forcing a
 * rebuild.
 */
using UnityEngine;

public class AreaSceneDebug : MonoBehaviour {
	// Use this for initialization
	
	public void EventStart()
	{
		var panel = Singleton<DebugScene>.Instance.sceneUI.Push<AreaPanelManager>("UI_Panel_Area", 1);
		panel.Init(Singleton<SystemManager>.Instance.masterData.QuestWorldMaster[0], true);
	}
}
