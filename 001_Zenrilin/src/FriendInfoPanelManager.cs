/*
 * Shows one friend's details in a panel and handles its buttons. Init copies a UserFriendViewModel
 * into the labels and keeps it in friend, and both the favourite label and the delete button's
 * visibility follow friend.IsFavorite. The favourite button queues a favourite status change and a
 * friend-list reload on ServerDataController, then runs them in a coroutine. On success the panel
 * closes and the friend list panel receives the reloaded entry. The delete button closes this
 * panel and opens a delete panel for the same friend.
 */
using System.Linq;
using Zenrilin.Core.ViewModel.User;
using JsonFx.Json;
using UnityEngine;

public class FriendInfoPanelManager : UIPanelManager
{
    [SerializeField]
    private UILabel       rankLabel;
    [SerializeField]
    private UILabel       userNameLabel;
    [SerializeField]
    private UILabel       friendIdLabel;
    [SerializeField]
    private UILabel       favoriteLabel;
    [SerializeField]
    private CharacterStatusInfo    characterStatusInfo;
    [SerializeField]
    private UserFriendViewModel    friend;
    [SerializeField]
    private ButtonActiveController deleteButton;

    protected override void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Dispatches on the GameObject name of the pressed widget, and unlisted names fall through to
    /// the base handler. The favourite and delete cases read friend, so Init (or the serialized
    /// value) must have set it first.
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
        case "Button_Favorite":
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            // 接続情報設定
            Singleton<ServerDataController>.Instance.InitConnectionList();
            // Queues the favourite status change for this friend's GameId before the friend list
            // fetch is queued.
            Singleton<ServerDataController>.Instance.AddActionListener(new FriendConnection().GetActionListenerChangeFavoriteStatus(friend.GameId));
            Singleton<ServerDataController>.Instance.AddActionListener(new FriendConnection().GetActionListenerGetUserFriends(), () =>
            {
                sceneUI.Pop(2);
                var panel = sceneUI.Find<FriendListPanelManager>("UI_Panel_FriendList");
                if (panel != null)
                {
                    // Re-reads the friend by GameId from the master data so the list panel gets
                    // the record after the reload rather than the copy held here. First throws if
                    // no entry has that GameId.
                    friend = Singleton<SystemManager>.Instance.masterData.UserFriends.First(x => x.GameId == friend.GameId);
                    panel.UpdateFavorite(friend);
                }
            }, () => { });
            // 通信開始
            StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
            break;
        case "Button_Message":
            Debug.Log("Button_Message");
            break;
        case "Button_Cansel":
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
            sceneUI.Pop(2);
            break;
        case "Button_Delete":
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            sceneUI.Pop(2);
            // The delete panel receives the same friend view model this panel was showing.
            var panel2 = sceneUI.Insert<FriendDeletePanelManager>("UI_Panel_FriendDelete", 101);
            panel2.Init(friend);
            break;
        default:
            base.HandleButton (caller);
            break;
        }
    }

    /// <summary>
    /// スライダー押下時.
    /// </summary>
    /// <param name="caller">Caller.</param>
    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        // No slider names are handled here, so every call goes to the base class.
        switch (caller.name)
        {
        default:
            base.HandleSlider(caller);
            break;
        }
    }

    /// <summary>
    /// トグル押下時.
    /// </summary>
    /// <param name="caller">Caller.</param>
    protected override void HandleToggle(UIWidgetActionToggle caller)
    {
        switch (caller.name)
        {
        default:
            base.HandleToggle(caller);
            break;
        }
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    /// <param name="friend">Friend.</param>
    public void Init(UserFriendViewModel friend)
    {
        // フレンド情報を持っておく
        this.friend            = friend;
        // キャラクタ情報
        characterStatusInfo.Init(friend.UserEquipCharacter);
        // ランク
        rankLabel.text         = string.Format("{0}", friend.UserRank);
        // ユーザ名
        userNameLabel.text     = friend.NickName;
        // フレンドID
        friendIdLabel.text     = "ID:" + string.Format("{0:#,0}", friend.GameId);

        // Both status updates read friend, which is assigned above. With GameId 1234567, the ID
        // label reads "ID:1,234,567".
        SetFavorite();
        SetDeleteButtonStatus();
    }

    /// <summary>
    /// 削除ボタンのステータスを事項する.
    /// </summary>
    private void SetDeleteButtonStatus()
    {
        // A favourite friend cannot be deleted from this panel, because the delete button stays
        // hidden until the favourite is cleared.
        if (friend.IsFavorite)
        {
            deleteButton.SetActive(false);
        }
        else
        {
            deleteButton.SetActive(true);
        }
    }

    /// <summary>
    /// お気に入りの通知.設定.
    /// </summary>
    private void SetFavorite()
    {
        // Shows the release text when the friend is already a favourite and the register text
        // otherwise.
        if (friend.IsFavorite)
        {
            favoriteLabel.text = "お気に入り解除";
        }
        else
        {
            favoriteLabel.text = "お気に入り登録";
        }
    }
}
