/*
 * Debug entry that pushes the event index panel and calls its Init.
 */
using UnityEngine;

public class CollectionEventIndexSceneDebug : MonoBehaviour {
	
	public void EventStart(){
			var panel = Singleton<DebugScene>.Instance.sceneUI.Push<CollectionEventIndexPanelManagerUI>("UI_Panel_CollectionEventIndex", 1);
			panel.Init();
	}
}
