/*
 * Shows a result-screen panel that offers to send a friend request to another user. Init stores
 * the friend view model and a completion callback, then fills the character status, rank, name and
 * ID labels. The cancel button plays a back sound and calls the callback directly. The request
 * button queues a friend-request status change on the shared ServerDataController, runs its
 * connection coroutine, and calls the callback only when the request succeeds. Init must run
 * before either button is pressed, because both paths invoke endAction.
 */
using UnityEngine;
using System;
using Zenrilin.Core.ViewModel.User;

public class ResultFriendRequestPanelManager : UIPanelManager
{
    [SerializeField]
    private UILabel rankLabel;
    [SerializeField]
    private UILabel userNameLabel;
    [SerializeField]
    private UILabel friendIdLabel;

    [SerializeField]
    private CharacterStatusInfo characterStatusInfo;

    [SerializeField]
    private UserFriendViewModel friend;

    private Action endAction;



    #region Initialize/Main/Terminate

    protected override void Awake()
    {
    }


    void Start()
    {

    }


    void Update()
    {

    }



    #endregion

    #region UI_Actions

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Cansel":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                endAction();
                break;

            case "Button_Request":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // The connection list is initialized before AddActionListener, so the listener is
                // registered on the freshly set-up list that ExecuteThread then runs.
                Singleton<ServerDataController>.Instance.InitConnectionList();
                FriendConnection FC = new FriendConnection();
                Singleton<ServerDataController>.Instance.AddActionListener(FC.GetActionListenerChangeFriendRequestStatus(new int[] { friend.GameId }, FriendConnection.RequestStatus.Request), () =>
                {
                    endAction();
                }, () =>
                {
                    // On failure only a log line is written and endAction is not called, so the
                    // panel stays open.
                    Debug.Log("ResultFriendRequestPanelManager Error");
                });
                StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0f));
                break;

            default:
                base.HandleButton(caller);
                break;
        }
    }

    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        switch (caller.name)
        {
            case "":
                break;

            default:
                base.HandleSlider(caller);
                break;
        }
    }

    protected override void HandleToggle(UIWidgetActionToggle caller)
    {
        switch (caller.name)
        {
            case "":
                break;

            default:
                base.HandleToggle(caller);
                break;
        }
    }

    #endregion

    public void Init(UserFriendViewModel friend, Action endAction)
    {
        this.friend = friend;
        this.endAction = endAction;

        characterStatusInfo.Init(friend.UserEquipCharacter);
        // Zero-pads the rank to three digits, e.g. 7 becomes "007".
        rankLabel.text = string.Format("{0:000}", friend.UserRank);
        userNameLabel.text = friend.NickName;
        // Pads the ID to nine digits with group separators, e.g. 12345 becomes "000,012,345" where
        // the culture's separator is a comma.
        friendIdLabel.text = "ID:" + string.Format("{0:#,000000000}", friend.GameId);
    }
}
