/*
 * Debug entry that requests guest users through QuestConnection; on success it pushes and inits
 * the guest select panel, and on error it logs a message.
 */
using UnityEngine;
using SpicyPixel.Threading;

public class GuestSelectSceneDebug : MonoBehaviour 
{
	public void EventStart()
	{
		var conn = new QuestConnection();

		Singleton<ServerDataController>.Instance.InitConnectionList();
		
		//リストを準備
		Singleton<ServerDataController>.Instance.AddActionListener(conn.GetActionListenerGetGuestUsers(), () =>
		{
			var panel = Singleton<DebugScene>.Instance.sceneUI.Push<GuestSelectPanelManager>("UI_Panel_GuestSelect", 1);
			panel.Init();
			
		}, ()=>
		{
			Debug.Log("GuestSelectSceneDebug Error");
		});
		
		//通信開始。
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
	}
}
