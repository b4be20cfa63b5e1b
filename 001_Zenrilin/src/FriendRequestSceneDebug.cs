/*
 * Debug hook that pushes the friend-request panel onto the debug scene UI and initialises it with
 * the first loaded friend. It throws if the friend list is null or empty.
 */
using UnityEngine;

// ======================================================================
// FriendRequestSceneDebug
// ======================================================================
public class FriendRequestSceneDebug : MonoBehaviour
{
    /// <summary>
    /// EventStart
    /// </summary>
    public void EventStart()
    {
        var panel = Singleton<DebugScene>.Instance.sceneUI.Push<FriendRequestPanelManager>("UI_Panel_FriendRequest");
        panel.Init(Singleton<SystemManager>.Instance.masterData.UserFriends[0]);
    }
}
