/*
 * Debug starter for the result scene. It sets the mode to Normal, queues a draw and a reload of
 * user base and equip data, and enables the given scene once the reload succeeds.
 */
using UnityEngine;

using Zenrilin.Core.ViewModel.Gacha;

public class GachaResultSceneDebug : MonoBehaviour {

    public SceneController scene;

    public void EventStart()
    {
        Singleton<SystemManager>.Instance.GachaMode = GachaIndexPanelManager.Mode.Normal;

        //ガチャ処理.
        Singleton<ServerDataController>.Instance.InitConnectionList();
        // The arguments sit in the gacha id, select id and count positions used by the
        // confirmation panel. No callbacks are given, so only the later reload decides when the
        // scene starts.
        Singleton<ServerDataController>.Instance.AddActionListener(new GachaConnection().GetActionListenerExecute(100, 1, 10));
        
        // ベースデータを取得する.
        UserinfoConnection uc = new UserinfoConnection();
        var baseActionListener = uc.GetActionListenerUserBaseData();
        var userEquipActionListener = uc.GetActionListenerUserEquipCharacterData();

        Singleton<ServerDataController>.Instance.AddActionListeners(new ActionListener[] { baseActionListener, userEquipActionListener },
                                                                    () =>
                                                                    {
            scene.EnableScene();
        },
                                                                    () =>
                                                                    {
            Debug.LogError("Connection Error");
        }
        );

        // Requests go out only when this coroutine runs, after all three listeners are queued.
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }
}
