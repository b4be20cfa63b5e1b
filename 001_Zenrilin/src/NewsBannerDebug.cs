/*
 * Debug trigger for the news panel. EventStart resets the connection list and queues a banner
 * request. On success it pushes the news panel into DebugScene's UI and initializes it. The
 * request runs as a coroutine on this object.
 */
using UnityEngine;

public class NewsBannerDebug : MonoBehaviour
{
	public void EventStart()
	{
		//サーバからお知らせ情報(画像パス)を取得する
		Singleton<ServerDataController>.Instance.InitConnectionList();
		BannerConnection banner = new BannerConnection();
		Singleton<ServerDataController>.Instance.AddActionListener(
			banner.GetActionListenerGetBanner(),
			delegate {
				Singleton<DebugScene>.Instance.sceneUI.Push<NewsBannersPanelManager>("UI_Panel_NewsPanel", order:1).Init ();
			}, null);
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
	}
}
