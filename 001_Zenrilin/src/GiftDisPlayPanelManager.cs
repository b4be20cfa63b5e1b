/*
 * Drives the gift list screen. Init sets the title bar, whose back action switches to the gift
 * history panel, and then calls GiftRefresh. GiftRefresh rebuilds giftsList and enables or greys
 * out the bulk delete and bulk receive buttons from the gift data in SystemManager.masterData.
 * Button presses come in through HandleButton; bulk receive and bulk delete first open a
 * confirmation panel held in msgPanel and only queue server work when the user confirms. Every
 * server call follows the same order: InitConnectionList, add the listener for the change, add a
 * GetUserGifts listener whose success callback redraws, then start ExecuteThread as a coroutine.
 */
using UnityEngine;
using Zenrilin.Core;
using Zenrilin.Core.ViewModel.User;
using System;
using System.Linq;

public class GiftDisPlayPanelManager : UIPanelManager
{
    [SerializeField]
    GiftsList giftsList;
    [SerializeField]
    private GameObject all_delete_button;
    [SerializeField]
    private GameObject all_Acceptance_button;

    /// <summary>
    /// Holds the most recently inserted confirmation panel. The dialog callbacks read this field
    /// when they fire, so they close whichever panel it points to at that moment.
    /// </summary>
    private SimplePanelManager msgPanel;

    private const string GiftWord_AllOpend = "ギフトを全部受け取りました";
    private const string GiftWord_OpenAll = "ギフトリストに届いている\nギフトメッセージを一括で受け取りますか？";
    private const string GiftWord_DeleteAll = "ギフトリストに届いている\nギフトメッセージを一括で削除しますか？";
    private const string GiftWord_NonReadCheck = "未読のギフトメッセージは削除されません";
    private const string GiftButtonName_Delete = "削除する";
    private const string GiftButtonName_Cancel = "キャンセル";
    private const string GiftButtonName_Receive = "受け取る";

    private const string UI_Panel_GiftHistory = "UI_Panel_GiftHistory";
    private const string UI_Panel_Simple = "UI_Panel_Simple";
    private const string UI_Panel_Protected = "UI_Panel_Protected";
    private const string UI_Panel_GiftDisPlay = "UI_Panel_GiftDisPlay";
    /// <summary>
    /// The empty override means the base class Awake body does not run for this panel.
    /// </summary>
    protected override void Awake() { }

    public void Init()
    {
        var globalMenuSceneController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        // The back action leaves this panel for the gift history panel, which has to be
        // initialised right after it is pushed.
        globalMenuSceneController.SetTitleBar(("ギフト"), null, () =>
        {
            sceneUI.Pop(2);
            var gistHistoryPanel = sceneUI.Push<GiftHistoryPanelManager>(UI_Panel_GiftHistory, 1);
            gistHistoryPanel.Init();
        }, ("icon_gift"));
        globalMenuSceneController.EndInformation();

        GiftRefresh();
    }

    /// <summary>
    /// When enabled, the sprite and label are drawn full white and the BoxCollider takes clicks.
    /// When disabled, both are tinted half grey and the collider is turned off, so the button
    /// cannot be pressed.
    /// </summary>
    private void SetActiveAllDeleteButton(bool flg)
    {
        if (flg)
        {
            all_delete_button.GetComponentInChildren<UISprite>().color = new Color(1f, 1f, 1f);
            all_delete_button.GetComponentInChildren<UILabel>().color = new Color(1f, 1f, 1f);
            all_delete_button.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            all_delete_button.GetComponentInChildren<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
            all_delete_button.GetComponentInChildren<UILabel>().color = new Color(0.5f, 0.5f, 0.5f);
            all_delete_button.GetComponent<BoxCollider>().enabled = false;
        }
    }
    /// <summary>
    /// Applies the same white or grey tint and collider switching as SetActiveAllDeleteButton to
    /// the bulk receive button.
    /// </summary>
    private void SetActiveAllSelectButton(bool flg)
    {
        if (flg)
        {
            all_Acceptance_button.GetComponentInChildren<UISprite>().color = new Color(1f, 1f, 1f);
            all_Acceptance_button.GetComponentInChildren<UILabel>().color = new Color(1f, 1f, 1f);
            all_Acceptance_button.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            all_Acceptance_button.GetComponentInChildren<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
            all_Acceptance_button.GetComponentInChildren<UILabel>().color = new Color(0.5f, 0.5f, 0.5f);
            all_Acceptance_button.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// First sets both bulk buttons from whether any gift exists, then lets
    /// SelectAllButtonDispCheck turn receive back off. For example, with three gifts that are all
    /// read, delete ends enabled and receive ends disabled.
    /// </summary>
    public void GiftRefresh()
    {
        giftsList.Init();
        giftsList.GridRefrash();
        if (Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGift.Count() <= 0)
        {
            SetActiveAllDeleteButton(false);
            SetActiveAllSelectButton(false);
        }
        else
        {
            SetActiveAllDeleteButton(true);
            SetActiveAllSelectButton(true);
        }
        SelectAllButtonDispCheck();
    }

    /// <summary>
    /// Passes the lock state straight to the list for the given ids, with no server fetch and no
    /// button update.
    /// </summary>
    public void GiftRefreshLock(long[] giftIds, bool isLock)
    {
        giftsList.RefreshLock(giftIds, isLock);
    }

    /// <summary>
    /// All returns true on an empty sequence, so an empty gift list also leaves the receive button
    /// disabled.
    /// </summary>
    public void SelectAllButtonDispCheck()
    {
        if (Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGift.All(x => x.ReadFlg))
        {
            SetActiveAllSelectButton(false);
        }
        else
        {
            SetActiveAllSelectButton(true);
        }

    }

    /// <summary>
    /// Each known button name plays the push sound, runs its handler and returns. Any other name
    /// falls through to the base handler.
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_AllDelete":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                AllDeleteButton();
                return;
            case "Button_AllSelect":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                Button_AllSelect();
                return;
            case "Button_RedSelect":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                RedButton();
                return;
            case "Button_YellowSelect":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                YellowButton();
                return;
            default:
                break;
        }
        base.HandleButton(caller);
    }

    public void RedButton()
    {
        //選ばれた内容を開ける
        var datas = Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGift;
        if (datas.All(x => x.ReadFlg))
            return;
        // Picks the unread gift whose id equals the one the clicked row stored in
        // GiftType.ClickedUserGiftViewModelGiftId. First throws if no unread gift matches, for
        // example while that field is still -1.
        var ids = new long[] { datas.Where(x => !x.ReadFlg).Select(x => x.GiftId).First(x => x == GiftType.ClickedUserGiftViewModelGiftId) };
        // Opens only that gift. After the list is re-fetched, the protected panel is shown and the
        // receive button is rechecked, since this may have been the last unread gift.
        OpenGiftServer(ids, () =>
        {
            ReadAgain();
            SelectAllButtonDispCheck();
        });
    }

    /// <summary>
    /// A read gift needs no server call, so it only reopens the protected panel.
    /// </summary>
    public void YellowButton()
    {
        ReadAgain();
    }

    public void Button_AllSelect()
    {
        var datas = Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGift;
        // When nothing is unread, shows an OK-only message instead of a confirmation.
        if (datas.All(x => x.ReadFlg))
        {
            msgPanel = SceneController.sharedUI.Insert<SimplePanelManager>(UI_Panel_Simple, 101, 1);
           
            msgPanel.Init(GiftWord_AllOpend, "OK", () =>
            {
                msgPanel.sceneUI.Pop(2);
            }, null, null, true);
            return;
        }
        // Unread ids are gathered at press time and captured by the confirm callback. Gifts that
        // arrive while the dialog is open are not included.
        long[] giftIds = datas.Where(x => !x.ReadFlg).Select(x => x.GiftId).ToArray();
        msgPanel = SceneController.sharedUI.Insert<SimplePanelManager>(UI_Panel_Simple, 101, 1);
       
        msgPanel.Init(GiftWord_OpenAll, GiftButtonName_Receive, () =>
        {
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            msgPanel.sceneUI.Pop(2);
            OpenGiftServer(giftIds, null);
            // Greys out the receive button right away, without waiting for the server. The refresh
            // callback gets a null action, so SelectAllButtonDispCheck is not rerun afterwards.
            SetActiveAllSelectButton(false);
        }, GiftButtonName_Cancel, () =>
        {
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
            msgPanel.sceneUI.Pop(2);
        }, true);
    }

    public void AllDeleteButton()
    {
        var datas = Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGift;

        // Only read gifts are collected, so unread ones survive the delete. The note passed to the
        // dialog tells the user this.
        long[] giftIds = datas
           .Where(x => x.ReadFlg == true)
           .Select(x => x.GiftId)
           .ToArray();

        msgPanel = SceneController.sharedUI.Insert<SimplePanelManager>(UI_Panel_Simple, 101, 1);
        
        msgPanel.Init(GiftWord_DeleteAll, GiftButtonName_Delete, () =>
        {
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            msgPanel.sceneUI.Pop(2);
            GiftAllDelete(giftIds);
        }, GiftButtonName_Cancel, () =>
        {
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
            msgPanel.sceneUI.Pop(2);
        }, true, GiftWord_NonReadCheck);
    }


    /// <summary>
    /// Queues the delete, then a fresh gift fetch. Success runs the full GiftRefresh, which also
    /// resets both bulk buttons; failure does nothing.
    /// </summary>
    private void GiftAllDelete(long[] giftIds)
    {
        Singleton<ServerDataController>.Instance.InitConnectionList();
        GiftConnection conn = new GiftConnection();

        ActionListener deleteActionListener = conn.GetActionListenerDeleteGift(giftIds);
        Singleton<ServerDataController>.Instance.AddActionListener(deleteActionListener, null, null);

        ActionListener getUserGiftsActionListener = conn.GetActionListenerGetUserGifts();
        Singleton<ServerDataController>.Instance.AddActionListener(getUserGiftsActionListener, () =>
        {
            GiftRefresh();
        },
        () => { });

        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }

    /// <summary>
    /// Opens a single gift by wrapping its id in an array. On success it shows the protected panel
    /// instead of redrawing the list.
    /// </summary>
    private void OpenGift(long giftIds)
    {
        GiftConnection conn = new GiftConnection();
        Singleton<ServerDataController>.Instance.InitConnectionList();

        ActionListener acOpenGift = conn.GetActionListenerUserGiftOpen(new long[] { giftIds });
        Singleton<ServerDataController>.Instance.AddActionListener(acOpenGift, null, null);

        ActionListener acGetUserGifts = conn.GetActionListenerGetUserGifts();
        Singleton<ServerDataController>.Instance.AddActionListener(acGetUserGifts,
            () =>
            {
                sceneUI.Insert<ProtectedPanelManager>(UI_Panel_Protected, 101, 1).Init();
            },
            null
           );

        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }

    /// <summary>
    /// Redraws the list after the re-fetch but leaves the bulk buttons as they are. The optional
    /// action runs after the redraw, so it sees the updated list.
    /// </summary>
    private void OpenGiftServer(long[] giftIds,System.Action action=null)
    {
        GiftConnection conn = new GiftConnection();
        Singleton<ServerDataController>.Instance.InitConnectionList();

        ActionListener acOpenGift = conn.GetActionListenerUserGiftOpen(giftIds);
        Singleton<ServerDataController>.Instance.AddActionListener(acOpenGift, null, null);

        ActionListener acGetUserGifts = conn.GetActionListenerGetUserGifts();
        Singleton<ServerDataController>.Instance.AddActionListener(acGetUserGifts,
            () =>
            {
                giftsList.Init();
                giftsList.GridRefrash();
                if (action != null)
                    action();
            },
        () => { }
           );

        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }

    /// <summary>
    /// Inserts the protected panel with the same arguments used after a successful single-gift
    /// open.
    /// </summary>
    private void ReadAgain()
    {
        sceneUI.Insert<ProtectedPanelManager>(UI_Panel_Protected, 101, 1).Init();
    }
}
