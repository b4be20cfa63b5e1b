/*
 * Debug starter for the premium animation scene. It sets the mode to Premium, queues one draw
 * request and enables the given scene from that request's success callback.
 */
using UnityEngine;

using Zenrilin.Core.ViewModel.Gacha;

public class PremiumGachaAnimationSceneDebug : MonoBehaviour {

    public SceneController scene;

    public void EventStart()
    {
        Singleton<SystemManager>.Instance.GachaMode = GachaIndexPanelManager.Mode.Premium;

        //ガチャ処理.
        Singleton<ServerDataController>.Instance.InitConnectionList();
        // Unlike the result scene debug, no user data reload is queued here. The arguments sit in
        // the gacha id, select id and count positions.
        Singleton<ServerDataController>.Instance.AddActionListener(new GachaConnection().GetActionListenerExecute(200, 1, 10), () =>
                                                        {
                                                            this.scene.EnableScene();
                                                        },
                                                        () =>
                                                        {
                                                            Debug.LogError("Connection Error");
                                                        }
                                                        );

        // Nothing is sent until this coroutine runs.
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }
}
