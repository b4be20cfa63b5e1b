/*
 * Debug entry point that pushes the event result panel and initialises it with no end action.
 */
using UnityEngine;

public class ResultEventCollectionSceneDebug : MonoBehaviour 
{
	public void EventStart()
	{
		ResultEventCollectionPanelManagerUI currentPanel=Singleton<DebugScene>.Instance.sceneUI.Push <ResultEventCollectionPanelManagerUI> ("UI_Panel_ResultEventCollection",1);
        currentPanel.Init(null);
	}
}
