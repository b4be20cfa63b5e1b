/*
 * Debug trigger that queues a user-gifts request on the shared ServerDataController, runs it by
 * starting ExecuteThread as a coroutine, and on success pushes and initializes the gift receipt
 * history panel in the debug scene.
 */
using UnityEngine;

public class GiftHistoryDebug : MonoBehaviour
{
  public void EventStart()
  {
      GiftConnection giftConnection = new GiftConnection();
      Singleton<ServerDataController>.Instance.InitConnectionList();
      ActionListener giftListener = giftConnection.GetActionListenerGetUserGifts();
      Singleton<ServerDataController>.Instance.AddActionListener(giftListener,
          () =>
          {
              // ギフト受取履歴を開く
              var protectedPanel = Singleton<DebugScene>.Instance.sceneUI.Push<GiftHistoryPanelManager>("UI_Panel_GiftHistory", 1);
              protectedPanel.Init();
          }, null);
      StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0.00f));
  }
}
