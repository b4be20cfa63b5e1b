/*
 * Lets the player look up another user by numeric ID. Init shows the player's own ID. The search
 * button parses the typed ID and queues a friend search on the server data controller. On success,
 * the callback closes this panel and inserts a friend-request panel filled from the search result
 * held in master data.
 */
using UnityEngine;
using System;

public class FriendSearchPanelManager : UIPanelManager
{
    [SerializeField] private UILabel selfIdLabel;
    [SerializeField] private UILabel  friendIdLabel;

    protected override void Awake ()
    {
    }

    void Start ()
    {
    }

    void Update ()
    {
    }

    protected override void HandleButton (UIWidgetActionButton caller)
    {
        switch (caller.name) {
        case "Button_Cancel":
            SoundController.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonBack);
            this.sceneUI.Pop (2);
            break;
        case "Button_Search":
            SoundController.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonPush);
            // Null or empty input keeps gameId at -1, and the search still runs with that value.
            // Non-numeric text makes int.Parse throw before anything is queued.
            int gameId = -1;
            if (friendIdLabel.text != null && friendIdLabel.text.Length > 0) {
                gameId = int.Parse (friendIdLabel.text);
            }

            ServerDataController.Instance.InitConnectionList ();
            // Only a success callback is passed here; the request panel also passes an error
            // callback.
            ServerDataController.Instance.AddActionListener (new FriendConnection ().GetActionListenerSearchFriend (gameId), () => {
                sceneUI.Pop (2);
                // リクエストパネルを開く
                var panel = sceneUI.Insert<FriendRequestPanelManager> ("UI_Panel_FriendRequest", 101, 1);
                panel.Init (SystemManager.Instance.masterData.SearchFriend);
            });

            StartCoroutine (ServerDataController.Instance.ExecuteThread ());
            break;
        case "Button_Review":
            Debug.Log ("Button_Review");
            break;
        default:
            base.HandleButton (caller);
            break;
        }
    }

    protected override void HandleSlider (UIWidgetActionSlider caller)
    {
        switch (caller.name) {
        default:
            base.HandleSlider (caller);
            break;
        }
    }

    protected override void HandleToggle (UIWidgetActionToggle caller)
    {
        switch (caller.name) {
        default:
            base.HandleToggle (caller);
            break;
        }
    }

    public void Init ()
    {
        // The player's own ID uses the same digit grouping as the friend ID on the request panel.
        selfIdLabel.text = "あなたのID:" + String.Format ("{0:#,0}", SystemManager.Instance.UserSetting.GameId);
    }
}
