/*
 * Fills a confirmation panel for one friend from Init and keeps that friend for both buttons.
 * Delete queues the removal and the read-backs on ServerDataController and starts them; on success
 * the panel closes, an open friend list is rebuilt and a notice is shown. Cancel closes the panel
 * and reopens the profile with the same friend. Init must run before any tap.
 */
using Zenrilin.Core.ViewModel.User;
using UnityEngine;

/// <summary>
/// Asks whether to remove a friend. Removing reads the friends and the badge counts back and
/// rebuilds the friend list; cancelling brings back the friend's profile.
/// </summary>
public class FriendDeletePanelManager : UIPanelManager
{
    [SerializeField]
    private UILabel       rankLabel;
    [SerializeField]
    private UILabel       userNameLabel;
    [SerializeField]
    private UILabel       friendIdLabel;
    [SerializeField]
    private CharacterStatusInfo    characterStatusInfo;

    /// <summary>
    /// Set only by Init and read by both button cases, so a tap before Init has no friend to act
    /// on.
    /// </summary>
    private UserFriendViewModel    friend;

    protected override void Awake()
    {
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
        case "Button_Delete":
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            Singleton<ServerDataController>.Instance.InitConnectionList();
            FriendConnection friendConnection = new FriendConnection();
            // The removal is sent before the lists are read back, so they no longer hold the friend.
            Singleton<ServerDataController>.Instance.AddActionListener(friendConnection.GetActionListenerDeleteFriend(friend.GameId));
            Singleton<ServerDataController>.Instance.AddActionListeners(
                new ActionListener[] {
                    friendConnection.GetActionListenerGetUserFriends(),
                    friendConnection.GetActionListenerGetFriendBadgeInfo()
                },
                () =>
                {
                    sceneUI.Pop(2);
                    var panel = sceneUI.Find<FriendListPanelManager>("UI_Panel_FriendList");
                    // The friend list panel is rebuilt only when it is still on the stack;
                    // otherwise only the notice appears.
                    if (panel != null)
                    {
                        panel.Init();
                    }
                    SimplePanelManager simple_panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 211, 1);
                    simple_panel.Init(friend.NickName + "さんを\nフレンドから解除しました");
                }, () =>
                {
                    // On a failed request this panel stays open and the player sees no message.
                    Debug.Log("FriendDeletePanelManager Connection Error");
                });
            StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
            break;
        case "Button_Cansel":
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
            // The profile closed itself to open this panel, so it is opened again.
            sceneUI.Pop(2);
            FriendInfoPanelManager friendInfo = sceneUI.Insert<FriendInfoPanelManager>("UI_Panel_FriendInfo", 101, 1);
            friendInfo.Init(friend);
            break;
        default:
            base.HandleButton (caller);
            break;
        }
    }

    public void Init(UserFriendViewModel friend)
    {
        this.friend            = friend;
        characterStatusInfo.Init(friend.UserEquipCharacter);
        rankLabel.text         = string.Format("{0}", friend.UserRank);
        userNameLabel.text     = friend.NickName;
        // The format groups digits by the current culture, e.g. 1234567 becomes ID:1,234,567 under
        // an English culture.
        friendIdLabel.text     = "ID:" + string.Format("{0:#,0}", friend.GameId);
    }
}
