/*
 * Debug entry that loads gacha master and banner data and then opens the gacha index panel. The
 * connection list is cleared before both listeners are queued, and ExecuteThread runs them. Only
 * on success is the header shown, the footer hidden and the panel pushed; no failure handler is
 * given.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Api;

public class GachaIndexSceneDebug : MonoBehaviour
{
    public void EventStart()
    {
        Singleton<AsyncImageDownload>.Instance.Init();

        Singleton<ServerDataController>.Instance.InitConnectionList();

		var _masterConnection = new MasterConnection();
		var _getGachaAL = _masterConnection.GetActionListenerGachaMaster();

		var _bannerConnection = new BannerConnection();
		var _getBannerAL = _bannerConnection.GetActionListenerGetBanner();
		
		Singleton<ServerDataController>.Instance.AddActionListeners(
		new ActionListener[]{_getGachaAL , _getBannerAL},
		() => {
			var _sceneMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
			_sceneMenu.SetHeader();
			// フッタ非表示
			_sceneMenu.SetFooter(false);	
			
			var _gachaPanel = Singleton<DebugScene>.Instance.sceneUI.Push<GachaIndexPanelManager>("UI_Panel_GachaIndex", MoveType.Left );
			_gachaPanel.Init ();
		},
		null);

		StartCoroutine( Singleton<ServerDataController>.Instance.ExecuteThread() ) ;
	}
}
