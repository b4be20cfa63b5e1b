/*
 * Debug entry that fetches the user's friends from the server and, once the request succeeds,
 * pushes the friend info panel showing the first friend.
 */
using UnityEngine;

public class FriendInfoSceneDebug : MonoBehaviour
{
    public void EventStart()
    {
        Singleton<ServerDataController>.Instance.InitConnectionList();
        Singleton<ServerDataController>.Instance.AddActionListener(new FriendConnection().GetActionListenerGetUserFriends(),() =>
        {
            var friendInfo = Singleton<DebugScene>.Instance.sceneUI.Push<FriendInfoPanelManager>("UI_Panel_FriendInfo", 1);
            // Indexing [0] throws if the fetched friend list is empty.
            friendInfo.Init(Singleton<SystemManager>.Instance.masterData.UserFriends[0]);
        }, () => { });
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }
}
