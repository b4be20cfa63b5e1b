/*
 * Debug entry that requests quest data from the server and pushes a rebuilt world panel once the
 * request succeeds; a failure is only logged. The queued request is processed by the ExecuteThread
 * coroutine.
 */
using UnityEngine;

public class WorldSceneDebug : MonoBehaviour {
	// Use this for initialization
	
	public void EventStart()
	{
		Singleton<ServerDataController>.Instance.InitConnectionList ();
		var questConnection = new QuestConnection ();
		Singleton<ServerDataController>.Instance.AddActionListener(questConnection.GetActionListenerGetQuest(), () => {
			var panel = Singleton<DebugScene>.Instance.sceneUI.Push<WorldPanelManager>("UI_Panel_World", 1);
			panel.Init(true);
		}, () => {
			Debug.Log("QuestSceneController Error");
		});
		StartCoroutine (Singleton<ServerDataController>.Instance.ExecuteThread (0f));
	}
}
