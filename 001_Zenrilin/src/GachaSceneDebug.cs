/*
 * Debug entry that loads gacha master and banner data, then enables the assigned scene. On success
 * it first copies PanelGachaView into BackUpPanelGachaView and then calls EnableScene; no failure
 * handler is given.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Api;

public class GachaSceneDebug : MonoBehaviour
{
    /// <summary>
    /// Must be set in the inspector, since EventStart calls EnableScene on it.
    /// </summary>
    public SceneController scene;


    public void EventStart()
    {
        Singleton<AsyncImageDownload>.Instance.Init();

        Singleton<ServerDataController>.Instance.InitConnectionList();
        // ガチャの情報を取得
        var _connection = new MasterConnection();
        var _drawing_master_listener = _connection.GetActionListenerGachaMaster();

        // バナー情報
        var banner = new BannerConnection();
        var _getBannerAL = banner.GetActionListenerGetBanner();

        Singleton<ServerDataController>.Instance.AddActionListeners(new ActionListener[] { _drawing_master_listener,_getBannerAL },
        () =>
        {
			Singleton<SystemManager>.Instance.BackUpPanelGachaView = Singleton<SystemManager>.Instance.PanelGachaView;
            scene.EnableScene();
        },
        null );

        StartCoroutine( Singleton<ServerDataController>.Instance.ExecuteThread() );
    }

}
