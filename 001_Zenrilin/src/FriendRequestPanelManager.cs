/*
 * Shows another user's profile in a panel and lets the player send that user a friend request.
 * Init stores the user and fills the character and label widgets. If the user's GameId is already
 * in the loaded friend list, Init also greys out the request button and disables its collider.
 * Tapping request queues a request-status change for that GameId on the server data controller and
 * runs it as a coroutine, closing the panel on success; cancel closes it directly.
 */
using UnityEngine;
using System.Linq;
using System;
using Zenrilin.Core.ViewModel.User;


public class FriendRequestPanelManager : UIPanelManager
{
    [SerializeField] private UILabel rankLabel;
    [SerializeField] private UILabel userNameLabel;
    [SerializeField] private UILabel friendIdLabel;

    [SerializeField] private CharacterStatusInfo characterStatusInfo;

    /// <summary>
    /// Set by Init and read by the request handler, so Init must run before the request button can
    /// be used.
    /// </summary>
    [SerializeField] private UserFriendViewModel friend;

    [SerializeField]
    private GameObject request_button;


    protected override void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Cansel":
                SoundController.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                this.sceneUI.Pop(2);
                break;
            case "Button_Request":
                SoundController.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

                // The connection list is initialised, one listener is added, then ExecuteThread is
                // started as a coroutine on this panel. The search panel uses the same order.
                ServerDataController.Instance.InitConnectionList();
                // The request sends a one-element GameId array. On error only a log line is
                // written and the panel stays open.
                ServerDataController.Instance.AddActionListener(new FriendConnection().GetActionListenerChangeFriendRequestStatus(new int[] { friend.GameId }, FriendConnection.RequestStatus.Request),
                                                                delegate() { this.sceneUI.Pop(2); },
                                                                delegate() { Debug.Log("Request Error"); }
                                                                );

                StartCoroutine(ServerDataController.Instance.ExecuteThread());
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
            default:
                base.HandleSlider(caller);
                break;
        }
    }

    protected override void HandleToggle(UIWidgetActionToggle caller)
    {
        switch (caller.name)
        {
            default:
                base.HandleToggle(caller);
                break;
        }
    }

    public void Init(UserFriendViewModel friend)
    {
        this.friend = friend;

        // A null friend list counts as "not a friend", so the request button keeps its normal
        // state.
        var friendState = SystemManager.Instance.masterData.UserFriends != null &&
                          SystemManager.Instance.masterData.UserFriends.Any(x => x.GameId == this.friend.GameId);

        if (friendState)
        {
            request_button.collider.enabled = false;
            // 100/255 is about 0.39 for each channel, a mid grey. The three-argument Color leaves
            // alpha at 1.
            request_button.GetComponentInChildren<UISprite>().color = new Color(100f / 255f, 100f / 255f, 100f / 255f);
            request_button.GetComponentInChildren<UILabel>().color = new Color(100f / 255f, 100f / 255f, 100f / 255f);
        }

        //　キャラクターデータを描画
        characterStatusInfo.Init(friend.UserEquipCharacter);

        //　ユーザーデータを描画
        rankLabel.text = String.Format("{0}", friend.UserRank);
        userNameLabel.text = friend.NickName;
        // "{0:#,0}" groups digits. For example, GameId 1234567 shows as "ID:1,234,567" under a
        // culture that uses commas.
        friendIdLabel.text = "ID:" + String.Format("{0:#,0}", friend.GameId);
    }
}
