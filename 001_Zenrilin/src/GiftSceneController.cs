/*
 * When the scene is enabled, fetches the user's gifts from the server first and only pushes and
 * initialises the gift display panel after that request succeeds. A failed fetch only writes a log
 * line.
 */
using UnityEngine;

public class GiftSceneController : SceneController
{
    public override void EnableScene()
    {
        base.EnableScene();
        GiftConnection conn = new GiftConnection();
        Singleton<ServerDataController>.Instance.InitConnectionList();

        ActionListener ac = conn.GetActionListenerGetUserGifts();
        Singleton<ServerDataController>.Instance.AddActionListener(ac,
        () => {
            sceneUI.Push<GiftDisPlayPanelManager>("UI_Panel_GiftDisPlay", 1).Init();
        },
        () => { Debug.Log("___________________________________________________________________false"); }
        );
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }


}
