/*
 * Debug hook that pushes the friend-search panel onto the debug scene UI and calls Init so the
 * player's own ID is shown.
 */
using UnityEngine;

// ======================================================================
// FriendSearchSceneDebug
// ======================================================================
public class FriendSearchSceneDebug : MonoBehaviour
{
    /// <summary>
    /// EventStart
    /// </summary>
    public void EventStart()
    {
        var panel = Singleton<DebugScene>.Instance.sceneUI.Push<FriendSearchPanelManager>("UI_Panel_FriendSearch");
        panel.Init();
    }
}
