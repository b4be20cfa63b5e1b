/*
 * Debug entry that pushes the special area panel with back-to-area on.
 */
using UnityEngine;

public class SpecialAreaSceneDebug : MonoBehaviour 
{
	public void EventStart()
	{
		var panel = Singleton<DebugScene>.Instance.sceneUI.Push<SpecialAreaPanelManager>("UI_Panel_SpecialArea", 1);
		panel.Init(true);
	}
}
