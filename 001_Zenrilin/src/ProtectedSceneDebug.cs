/*
 * Debug driver for the protect dialog: EventStart fetches the user's gifts and then pushes the
 * protected panel onto the debug scene UI, and OnGUI draws two buttons that initialize that panel
 * with fixed gift ids.
 */
using UnityEngine;

public class ProtectedSceneDebug : MonoBehaviour
{
  private ProtectedPanelManager protectedPanel;

  public void EventStart()
  {
      GiftConnection giftConnection = new GiftConnection();
      Singleton<ServerDataController>.Instance.InitConnectionList();
      ActionListener giftListener = giftConnection.GetActionListenerGetUserGifts();
      Singleton<ServerDataController>.Instance.AddActionListener(giftListener,
          () =>
          {
              // 保護パネルを開く
              protectedPanel = Singleton<DebugScene>.Instance.sceneUI.Push<ProtectedPanelManager>("UI_Panel_Protected", 1);
          }, null);
      StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0.00f));
  }

    private void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "Window1"))
        {
            // Both buttons need EventStart's callback to have assigned protectedPanel first; until
            // then the field is null.
            protectedPanel.Init(219);
        }
        if (GUI.Button(new Rect(100, 0, 100, 100), "Window1"))
        {
            protectedPanel.Init(244);
        }
    }
}
