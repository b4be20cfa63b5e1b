/*
 * Debug entry point for the gift screen. It sets the header, calls SetFooter with false, and
 * fetches the user's gifts. On success it pushes the gift display panel onto DebugScene's sceneUI,
 * using the same fetch-then-push order as GiftSceneController.
 */
using Zenrilin.Core.ViewModel.User;
using UnityEngine;

using Zenrilin.Core.ViewModel.Gacha;

public class GiftsDisplayDebug : MonoBehaviour
{
    public void EventStart()
    {
        var globalMenuSceneController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        globalMenuSceneController.SetHeader();
        globalMenuSceneController.SetFooter(false);
        GiftConnection conn = new GiftConnection();
        Singleton<ServerDataController>.Instance.InitConnectionList();

        ActionListener ac = conn.GetActionListenerGetUserGifts();
        // The failure callback is null, so a failed fetch leaves no panel and no log from this
        // code.
        Singleton<ServerDataController>.Instance.AddActionListener(ac,
        () =>
        {
            Singleton<DebugScene>.Instance.sceneUI.Push<GiftDisPlayPanelManager>("UI_Panel_GiftDisPlay", 1).Init();
        },
        null
        );
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }
}
