/*
 * Shows a confirmation window for spending crystals on a stamina refill, a character-slot
 * expansion or a friend-slot expansion, and carries out the chosen purchase. Awake measures the
 * window's fixed parts once. Init then fills in the message, sizes the background to the printed
 * text and picks enterAction from the user's current state. HandleButton runs that action on
 * Enter, or closes the panel and calls the caller's callback on Cancel. The connection methods
 * queue a purchase request and a user data refresh on ServerDataController, then replace this
 * panel with a result window when the refresh completes.
 */
using System;
using System.Collections;
using UnityEngine;
using Zenrilin.Core.ViewModel.User;

public class GoodsBuyPanelManager : UIPanelManager
{
    const string ShopWord_StaminaHeal_Check = "[ffff00]虹の結晶[FFFFFF]を[ffff00]1個[FFFFFF]使用して体力を全回復できます\n体力を回復しますか？";
    const string ShopWord_StaminaHeal_Result = "体力を全回復しました";
    const string ShopWord_IsStaminaHealed = "体力が最大なので\n回復することができません";
    const string ShopWord_NothingPayment = "虹の結晶が足りません";

    const string ShopWord_ExpandCharacterNum_Check = "[ffff00]虹の結晶[FFFFFF]を[ffff00]{0}個[FFFFFF]使用して\nキャラ枠を[ffff00]{1}枠[FFFFFF]拡張できます\nキャラ枠を拡張しますか？";
    const string ShopWord_NowCharacterExpandNum    = "所持 キャラ枠：[ffff00]{0}[FFFFFF](最大{1})";

    const string ShopWord_ExpandFriendNum_Check = "虹の結晶を[ffff00]{0}個[FFFFFF]使用して\nフレンド枠を[ffff00]{1}枠[FFFFFF]拡張できます\nフレンド枠を拡張しますか？";
    const string ShopWord_NowFriendExpandNum = "所持 フレンド枠：[ffff00]{0}[FFFFFF](最大{1})";

    const string ShopWord_CharacterExpand_Result = "キャラ枠を拡張しました";
    const string ShopWord_IsCharacterExpanded = "キャラ枠が最大なので\nキャラ枠を増やすことができません";

    const string ShopWord_FriendExpand_Result = "フレンド枠を拡張しました";
    const string ShopWord_IsFriendExpanded = "フレンド枠が最大なので\nフレンド枠を増やすことができません";

    const string ShopButtonName_StaminaHeal = "回復する";
    const string ShopButtonName_Expand      = "拡張する";
    const string ShopButtonName_CrystalCancel = "キャンセル";
    const string ShopButtonName_CrystalBuy = "購入する";

    [SerializeField] UILabel messageLabel;
    [SerializeField] UISprite backGroundSprite;
    [SerializeField] public GameObject buttons;
    [SerializeField] public UILabel enterButtonLabel;
    [SerializeField] GameObject possession;
    [SerializeField] public UILabel possessionLabel;
    [SerializeField] GameObject charaIcon;
    [SerializeField] GameObject friendIcon;

    int defaultWindowHeight;//所持枠が無い状態でのウィンドウの高さ
    int possessionHeight;   //所持枠機能の高さ
    Action enterAction;//購入時の挙動
    /// <summary>
    /// _action is the optional callback passed to Init. It runs on Cancel, or after OK on a result
    /// or refusal window.
    /// </summary>
    Action _action;

    protected override void Awake()
    {
        base.Awake();

        // Subtracting one line of font size leaves the height of everything except the message, so
        // Init can add back the message's printed height; for example, a 400-high background with
        // a font size of 24 gives 376.
        defaultWindowHeight = backGroundSprite.height - messageLabel.fontSize;
        float buttons_position;
        float possession_position;
        // Each position is the top edge of the group's first child sprite, found as its local y
        // plus half its height. The difference is the vertical space the possession row adds above
        // the buttons; for example, possession at y 40 with a 60-high sprite (top 70) and buttons
        // at y -50 with a 60-high sprite (top -20) give 90.
        buttons_position = buttons.transform.localPosition.y + buttons.GetComponentInChildren<UISprite>().localSize.y / 2f;
        possession_position = possession.transform.localPosition.y + possession.GetComponentInChildren<UISprite>().localSize.y / 2f;
        possessionHeight = (int)(possession_position - buttons_position);
    }

    /// <summary>
    /// enterAction is assigned only here, so Init must run before Enter can do anything. goodstype
    /// chooses the texts, the possession row and the action.
    /// </summary>
    public void Init(ShopIndexPanelManager.ShopGoodsType goodstype, Action action = null)
    {
        int height = defaultWindowHeight;//初期値

        var masterData = Singleton<SystemManager>.Instance.masterData;

        _action = action;

        var userBase = masterData.UserBase;
       

        // Each case checks in the same order: already at the limit first, then no crystals, and
        // only otherwise the server request, so a user at the limit sees the limit message even
        // with no crystals.
        switch (goodstype)
        {
            case ShopIndexPanelManager.ShopGoodsType.Stamina:
                messageLabel.text = ShopWord_StaminaHeal_Check;
                enterButtonLabel.text = ShopButtonName_StaminaHeal;

                // A null message hides the possession row, so its height is taken off the window;
                // with the numbers above, 376 - 90 + a 96-high message gives 382.
                StartCoroutine(SetPossession());
                height -= possessionHeight;

                if (userBase.Stamina >= userBase.MaxStamina)
                {
                    enterAction = GetSimpleWindowAction(ShopWord_IsStaminaHealed);
                }
                else if (userBase.GetTotalCrystal() <= 0)
                {
                    enterAction = CrystalBuyWindowAction;
                }
                else
                {
                    enterAction = ConnectionHealStaminaAction;
                }
                break;

            case ShopIndexPanelManager.ShopGoodsType.CharacterLimit:
                messageLabel.text = string.Format(ShopWord_ExpandCharacterNum_Check, 1, masterData.GameStandardMaster.PayCharacterCapacity);
                enterButtonLabel.text = ShopButtonName_Expand;

                // true shows the character icon. The maximum shown is PayCharacterLimit itself,
                // the same value the check below compares GetMaxCharacterNum against.
                StartCoroutine(SetPossession(string.Format(ShopWord_NowCharacterExpandNum, userBase.GetMaxCharacterNum(), masterData.GameStandardMaster.PayCharacterLimit), true));

                if (userBase.GetMaxCharacterNum() >= masterData.GameStandardMaster.PayCharacterLimit)
                {
                    enterAction = GetSimpleWindowAction(ShopWord_IsCharacterExpanded);
                }
                else if (userBase.GetTotalCrystal() <= 0)
                {
                    enterAction = CrystalBuyWindowAction;
                }
                else
                {
                    enterAction = ConnectionAddCharacterNum;
                }
                break;
            case ShopIndexPanelManager.ShopGoodsType.FriendLimit:
                messageLabel.text = string.Format(ShopWord_ExpandFriendNum_Check, 1, masterData.GameStandardMaster.PayFriendCapacity);
                enterButtonLabel.text = ShopButtonName_Expand;

                // isCharaIcon keeps its default of false here, so the friend icon is shown. The
                // maximum shown adds MaxFriendFreeNum to PayFriendLimit, while the check below
                // compares only MaxFriendPayNum with PayFriendLimit.
                StartCoroutine(SetPossession(string.Format(ShopWord_NowFriendExpandNum, userBase.GetMaxFriendNum(), userBase.MaxFriendFreeNum + masterData.GameStandardMaster.PayFriendLimit)));

                if (userBase.MaxFriendPayNum >= masterData.GameStandardMaster.PayFriendLimit)
                {
                    enterAction = GetSimpleWindowAction(ShopWord_IsFriendExpanded);
                }
                else if (userBase.GetTotalCrystal() <= 0)
                {
                    enterAction = CrystalBuyWindowAction;
                }
                else
                {
                    enterAction = ConnectionAddFriendNum;
                }
                break;
        }

        // printedSize reflects the text assigned in the switch, so this must follow it; for a
        // character expansion, 376 + a 96-high message gives 472.
        height += (int)messageLabel.printedSize.y;
        backGroundSprite.height = height;
    }

    #region Manager

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Cancel":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                // Cancel is the only path where _action runs straight from this panel. The limit
                // and stamina windows defer it to their OK button, the success panel receives it,
                // and the crystal shortfall window never runs it.
                sceneUI.Pop(2);
                if (_action != null)
                {
                    _action();
                }
                break;
            case "Button_Enter":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                enterAction();
                break;
            default:
                base.HandleButton(caller);
                break;
        }
    }

    #endregion

    /// <summary>
    /// This builds an action rather than running one: the closure captures message, so Init can
    /// store a ready-made refusal window. When run, it closes this panel and opens a one-button
    /// window on the shared UI; OK calls _action and then closes that window.
    /// </summary>
    Action GetSimpleWindowAction(string message)
    {
        Action returnVal = () =>
        {
            sceneUI.Pop(2);
            SimplePanelManager simplePanel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 101, 1);
            simplePanel.Init(message, "OK", () =>
                {
                    if (_action != null)
                    {
                        _action();
                    }
                    simplePanel.sceneUI.Pop(2);
                }, null);
        };
        return returnVal;
    }

    void CrystalBuyWindowAction()
    {
        // This panel is closed first. The buy button swaps the shortfall window for the year
        // select panel on this panel's sceneUI, while cancel only closes the window.
        sceneUI.Pop(2);
        SimplePanelManager simplePanel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 101, 1);
        simplePanel.Init(ShopWord_NothingPayment, ShopButtonName_CrystalBuy, () =>
            {
                SceneController.sharedUI.Pop(2);
                YearSelectPanelManager yearSelect = sceneUI.Push<YearSelectPanelManager>("UI_Panel_YearSelect", 1);
                yearSelect.Init(true, null);
            }
        , ShopButtonName_CrystalCancel, () =>
            {
                SceneController.sharedUI.Pop(2);
            });
    }

    void ConnectionHealStaminaAction()
    {
        // The list is initialised before anything is queued. The stamina request goes in first and
        // the user data refresh second, and the completion callback is attached to the refresh, so
        // the result window opens only once that later request has finished.
        Singleton<ServerDataController>.Instance.InitConnectionList();

        var action = new ShopConnection();
        Singleton<ServerDataController>.Instance.AddActionListener(action.GetActionListenerHealStamina(1));

        var userInfo = new UserinfoConnection();
        Singleton<ServerDataController>.Instance.AddActionListener(userInfo.GetActionListenerUserBaseData(), () =>
            {
                sceneUI.Pop(2);
                SimplePanelManager simplePanel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 101, 1);
                simplePanel.Init(ShopWord_StaminaHeal_Result, "OK", () =>
                    {
                        if (_action != null)
                        {
                            _action();
                        }
                        simplePanel.sceneUI.Pop(2);
                    }, null);
            });

        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }

    void ConnectionAddCharacterNum()
    {        
        // preNum is read before anything is queued, so the success panel receives the slot count
        // from before the expansion; ConnectionAddFriendNum below follows the same flow with the
        // friend count.
        var preNum = Singleton<SystemManager>.Instance.masterData.UserBase.GetMaxCharacterNum ();

        var action = new ShopConnection();
        Singleton<ServerDataController>.Instance.InitConnectionList();
        Singleton<ServerDataController>.Instance.AddActionListener(action.GetActionListenerAddCharacterNum());

        var userInfo = new UserinfoConnection();
        Singleton<ServerDataController>.Instance.AddActionListener(userInfo.GetActionListenerUserBaseData(), () =>
            {
                sceneUI.Pop(2);
                SuccessPanelManager panel = sceneUI.Insert<SuccessPanelManager>("UI_Panel_GoodsBuySuccess", 101, 1);
                panel.Init(ShopWord_CharacterExpand_Result,ShopIndexPanelManager.ShopGoodsType.CharacterLimit,preNum,_action);      
            });
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }

    void ConnectionAddFriendNum()
    {
        var preNum = Singleton<SystemManager>.Instance.masterData.UserBase.GetMaxFriendNum ();

        var action = new ShopConnection();
        Singleton<ServerDataController>.Instance.InitConnectionList();
        Singleton<ServerDataController>.Instance.AddActionListener(action.GetActionListenerAddFriendNum());

        var userInfo = new UserinfoConnection();
        Singleton<ServerDataController>.Instance.AddActionListener(userInfo.GetActionListenerUserBaseData(), () =>
            {
                sceneUI.Pop(2);
                SuccessPanelManager panel = sceneUI.Insert<SuccessPanelManager>("UI_Panel_GoodsBuySuccess", 101, 1);
                panel.Init(ShopWord_FriendExpand_Result,ShopIndexPanelManager.ShopGoodsType.FriendLimit,preNum,_action);    
            });
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }

    /// <summary>
    /// Changes to the possession row wait until the end of the current frame, after Init has
    /// returned. A null message hides the row; otherwise the label is set and exactly one of the
    /// two icons is shown.
    /// </summary>
    IEnumerator SetPossession(string message = null, bool isCharaIcon = false)
    {
        // 所持を表示するか
        yield return new WaitForEndOfFrame();
        if (message == null)
        {         
            possession.SetActive(false);
        }
        else
        {
            possession.SetActive(true);
            possessionLabel.text = message;
            charaIcon.SetActive(isCharaIcon);
            friendIcon.SetActive(!isCharaIcon);
        }
    }
}
