/*
 * Draws the header and footer bars of the main screens, plus a small rank-progress popup, all from
 * the user record at SystemManager.Instance.masterData.UserBase. HeaderPanelManager fills the
 * rank, gold and crystal labels and the experience bar. At max rank it alternates the rank label
 * between the number and MAX on a repeating timer. FooterPanelManager runs each navigation press
 * through DiscardPartyChange before changing scene, and scrolls an information ticker. It also
 * keeps a stamina countdown: Init seeds it from the time since the last heal, and Update advances
 * it every frame. Init must run before Update reaches its timer branch, because Init caches the
 * label that Update writes to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenrilin.Core.ViewModel.User;
using System;

public class HeaderPanelManager : UIPanelManager
{
    #region Serialize 

    [SerializeField]
    private UILabel rankLabel;
    [SerializeField]
    private UILabel goldLabel;
    [SerializeField]
    private UILabel crystalLabel;
    [SerializeField]
    private UISprite expSprite;

    //RANKとMAXの表示切替用
    private bool maxOrRank = false;
    /// <summary>
    /// Font sizes that displayRank applies together with the text: rankFontSize with the rank
    /// number and maxFontSize with MAX.
    /// </summary>
    [SerializeField]
    private int rankFontSize;
    [SerializeField]
    private int maxFontSize;

    #endregion

    #region NonSerialize 

    //RANKを表示する時間
    [SerializeField]
    private float rankDisplayTime = 2.0f;

    #endregion

    /// <summary>
    /// Popup opened by the Button_Rank press; its object is activated before its Init fills it.
    /// </summary>
    [SerializeField]
    NextExpWindow nextExpWindow;

    /// <summary>
    /// Overrides the base Awake without calling it, so the base class's Awake logic does not run
    /// for this panel.
    /// </summary>
    protected override void Awake()
    {
    }

    /// <summary>
    /// UpdateParameter calls this by name through InvokeRepeating, so renaming it silently stops
    /// the toggle. Below max rank it changes nothing and leaves the number UpdateParameter wrote.
    /// At max rank each call flips maxOrRank. With the flag starting false, the first call shows
    /// MAX, the next call rankDisplayTime seconds later shows the number, and so on. The flag is
    /// kept between UpdateParameter calls, so a restarted toggle can begin on either text.
    /// </summary>
    protected void displayRank()
    {
        UserBaseViewModel data = SystemManager.Instance.masterData.UserBase;

        //ランクがＭＡＸであれば
        if (data != null && data.UserRank == data.MaxRank)
        {
            //ＲＡＮＫ/ＭＡＸ表示切替
            maxOrRank = !maxOrRank;
            if (maxOrRank)
            {
                rankLabel.text = string.Format("{0}", "MAX");
                rankLabel.fontSize = this.maxFontSize;
            }
            else
            {
                rankLabel.text = string.Format("{0}", data.UserRank);
                rankLabel.fontSize = this.rankFontSize;
            }
        }

    }

    /// <summary>
    /// Dispatches on the pressed widget's GameObject name; any name not listed falls back to the
    /// base handler.
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Rank":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // Activates the window first, then Init chooses which of its labels show for the
                // current rank.
                this.nextExpWindow.gameObject.SetActive(true);
                nextExpWindow.Init();
                break;

            case "Button_Menu":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // The menu transition runs only inside the callback handed to DiscardPartyChange,
                // so nothing below happens until that call invokes it.
                Singleton<SystemManager>.Instance.DiscardPartyChange(
                    () =>
                    {
                        // Shared panels are cleared and the information ticker is ended before the
                        // switch to MenuScene.
                        SceneController.sharedUI.Clear( 2 );
                        Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>().EndInformation();
                        Singleton<SceneManager>.Instance.ChangeScene("MenuScene", true, true);
                    });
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
    
    /// <summary>
    /// Refreshes every header value from the user record and does nothing while that record is
    /// null. Crystals show the sum of free and paid crystals. The crystal and growth-point totals
    /// each go through CalcMaster.OverCounter with their own counter kind before display.
    /// </summary>
    public void UpdateParameter()
    {
        UserBaseViewModel data = SystemManager.Instance.masterData.UserBase;

        if (data != null)
        {
            crystalLabel.text = string.Format("{0}", new CalcMaster().OverCounter(data.CrystalFreeNum + data.CrystalPayNum, CalcMaster.item_value_counter.CRYSTAL));
            rankLabel.text = string.Format("{0}", data.UserRank);
            goldLabel.text = string.Format("{0}", new CalcMaster().OverCounter(data.GrowthPoint, CalcMaster.item_value_counter.GROW));

            // At max rank the bar is drawn full instead of computed.
            if(data.UserRank == data.MaxRank)
            {
                expSprite.fillAmount = 1f;
            }
            else
            {
                // Fraction of the way through the current rank. For LowerExp 100, UpperExp 300 and
                // UserExp 250 it is (250 - 100) / (300 - 100) = 0.75. Both sides are cast to float
                // so this is not integer division, which would give 0.
                expSprite.fillAmount = (float)(data.UserExp - data.LowerExp) / (float)(data.UpperExp - data.LowerExp);
            }

            //ＲＡＮＫ/ＭＡＸ表示切替スタート
            CancelInvoke("displayRank");
            // The CancelInvoke just above stops any earlier repeat, so calling UpdateParameter
            // again does not stack a second toggle timer. The new timer fires at once, then every
            // rankDisplayTime seconds.
            InvokeRepeating("displayRank", 0f, rankDisplayTime);
        }
    }

    /// <summary>
    /// Re-fetches the user's base data from the server; once it arrives, the header is refreshed
    /// and a purchase-completion notice is shown. The connection list is reset and this one
    /// listener added before ExecuteThread starts. ExecuteThread runs as a coroutine on this panel,
    /// so it runs only while this object stays active.
    /// </summary>
    public void UpdateParameterForPurchase()
    {

        Singleton<ServerDataController>.Instance.InitConnectionList();
        Singleton<ServerDataController>.Instance.AddActionListener(new UserinfoConnection().GetActionListenerUserBaseData(),
            () =>
            {
                UpdateParameter();
                // The notice goes into the shared UI, and its OK button pops it again.
                SimplePanelManager buySuccessPanel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 102, 1);
                buySuccessPanel.Init("未完了の購入処理が完了しました\n※虹の結晶が正しく届いていない場合は\nメニューよりお問い合わせください", "OK", ()=>buySuccessPanel.sceneUI.Pop(2));
            }, null);

        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }
}


/// <summary>
/// Popup showing how much experience remains until the next rank, or a max-rank label instead.
/// </summary>
public class NextExpWindow : MonoBehaviour
{
    [SerializeField]
    private UILabel nextExpLabel;
    [SerializeField]
    private UILabel nextRankLabel;
    [SerializeField]
    private UILabel rankMaxLavel;

    public void Init()
    {
        UserBaseViewModel data = SystemManager.Instance.masterData.UserBase;

        if (data != null)
        {
            // At max rank only the max label shows. Otherwise the remaining-experience label shows
            // UpperExp minus UserExp; for example, 300 - 250 gives "50 EXP".
            if (data.UserRank == data.MaxRank)
            {
                this.nextExpLabel.gameObject.SetActive(false);
                this.nextRankLabel.gameObject.SetActive(false);
                this.rankMaxLavel.gameObject.SetActive(true);
            }
            else
            {
                this.nextExpLabel.gameObject.SetActive(true);
                this.nextRankLabel.gameObject.SetActive(true);
                this.rankMaxLavel.gameObject.SetActive(false);
                this.nextExpLabel.text = string.Format("{0} EXP", data.UpperExp - data.UserExp);
            }
        }
    }
    /// <summary>
    /// Checked every frame while the popup is active, so any left mouse press anywhere closes it,
    /// including a press on the popup itself.
    /// </summary>
    public void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            gameObject.SetActive(false);
        }
    }
}

public class FooterPanelManager : UIPanelManager
{
    #region Serialize 
    [SerializeField]
    private GameObject information;
    [SerializeField]
    private UILabel telopLabel;
    [SerializeField]
    private UISprite staminaGaugeSprite;
    [SerializeField]
    private UILabel staminaLabel_Max;
    [SerializeField]
    private UILabel staminaLabel_Now;
    [SerializeField]
    private UILabel staminaLabel_LimitBreak;
    [SerializeField]
    private GameObject staminaWhite;
    [SerializeField]
    private GameObject hp_timer_label;
    [SerializeField]
    private GameObject hp_timer_sprite;

    [SerializeField]
    private GameObject friendNotify;

    /// <summary>
    /// Cached in Init from hp_timer_label. Update writes through it, so Init must run first.
    /// </summary>
    private UILabel hp_timer_label_text;

    /// <summary>
    /// Stamina value the gauge currently shows. It is 0 until SetStaminaGauge sets it, and Update
    /// redraws only when its recomputed value differs from this.
    /// </summary>
    public int dispStamina { get; private set; }

    /// <summary>
    /// Seconds needed to recover one stamina point (300 seconds, five minutes).
    /// </summary>
    private const int Update_Stamina_Seconds = 300;

    #endregion
    /// <summary>
    /// Seconds left until stamina is full. Init seeds it and Update lowers it by frame time; it is
    /// not clamped, so it can drop below zero.
    /// </summary>
    private float hp_recovery_timer;
    private string SelectedScene;
    
    protected override void Awake()
    {
    }

    /// <summary>
    /// The countdown runs only while the shown stamina is below the maximum. At or above it,
    /// including stamina beyond the maximum, the timer widgets are hidden and nothing is
    /// recomputed.
    /// </summary>
    private void Update()
    {
        if (SystemManager.Instance.masterData.UserBase != null)
        {
            UserBaseViewModel data = SystemManager.Instance.masterData.UserBase;

            if (this.dispStamina < data.MaxStamina)
            {
                this.hp_timer_sprite.SetActive(true);
                this.hp_timer_label.SetActive(true);
                //時間を更新する
                hp_recovery_timer -= Time.deltaTime;
                // The whole seconds split into two fields, the value divided by 60 and the
                // remainder. For example, 2000 gives 33 and 20, shown as "33:20".
                int hours = (int)hp_recovery_timer / 60;
                int min = (int)hp_recovery_timer % 60;

                this.hp_timer_label_text.text = string.Format("{0:D2}:{1:D2}で全回復", hours, min);
                
                // Recovered stamina comes from elapsed time measured against the full recovery
                // time. With MaxStamina 50, Stamina 40 and a timer of 2000, required is 10 * 300 =
                // 3000 and completed is 3000 - 2000 = 1000. Integer division then gives 40 + 1000
                // / 300 = 43, and Min caps the result at MaxStamina.
                int requiredStaminaSeconds = (data.MaxStamina - data.Stamina) * Update_Stamina_Seconds;
                
                int totalCompletedSeconds = (int)( requiredStaminaSeconds - hp_recovery_timer );
                
                int newStamina = Math.Min( data.Stamina + totalCompletedSeconds / Update_Stamina_Seconds, data.MaxStamina );
                // The gauge is redrawn only when the derived value changes, not on every frame.
                if( newStamina != this.dispStamina )
                {
                    SetStaminaGauge(newStamina);
                }
            }
            else
            {
                this.hp_timer_sprite.SetActive(false);
                this.hp_timer_label.SetActive(false);
            }
        }
    }

    //ボタンが押された場合の処理
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        Debug.Log("caller.name :" + caller.name);
        if(SelectedScene != null)
        {
            Debug.Log("SelectedScene:" + SelectedScene);
        }
        // Each navigation case plays the push sound and then changes scene only inside the
        // callback given to DiscardPartyChange.
        switch (caller.name) {
            // On completion Home ends the title bar instead of the ticker. Home and Quest pass
            // isStop as true; the other scenes use the default.
            case "01_Button_Move_Home":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                Singleton<SystemManager>.Instance.DiscardPartyChange(
                    () =>
                    {
                        ChangeScene("HomeScene",
                            () =>
                            {
                                Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>().EndTitleBar();
                            },
                            true);
                    });
                break;

            case "02_Button_Move_Gacha":
                // The gacha press does nothing when there is no gacha master data. It also does
                // nothing when the gacha or shop scene controller exists and one of its listed
                // panels, or the shared simple panel, is active. These checks come before the
                // sound, so a refused press is silent.
                if (SystemManager.Instance.masterData.GachaMaster == null || SystemManager.Instance.masterData.GachaMaster.Length <= 0)
                {
                    Debug.LogError("GachaMaster Is Null.");
                    return;
                }
                if (Singleton<SceneManager>.Instance.GetSceneController<GachaSceneController>() != null)
                {
                    var gachaController = Singleton<SceneManager>.Instance.GetSceneController<GachaSceneController>();
                    if (gachaController.sceneUI.IsActive<GachaConfirmationPanelManager>("UI_Panel_GachaConfirmation"))
                    {
                        return;
                    }
                    if (SceneController.sharedUI.IsActive<SimplePanelManager>("UI_Panel_Simple"))
                    {
                        return;
                    }
                }
                if(Singleton<SceneManager>.Instance.GetSceneController<ShopSceneController>() != null)
                {
                    var shopController = Singleton<SceneManager>.Instance.GetSceneController<ShopSceneController>();
                    if (shopController.sceneUI.IsActive<YearLow20PanelManager>("UI_Panel_YearLow20"))
                    {
                        return;
                    }
                    if (shopController.sceneUI.IsActive<SuccessPanelManager>("UI_Panel_GoodsBuySuccess"))
                    {
                        return;
                    }
                    if (shopController.sceneUI.IsActive<GoodsBuyPanelManager>("UI_Panel_GoodsBuy"))
                    {
                        return;
                    }
                    if (shopController.sceneUI.IsActive<YearSelectPanelManager>("UI_Panel_YearSelect"))
                    {
                        return;
                    }
                    if(SceneController.sharedUI.IsActive<SimplePanelManager>("UI_Panel_Simple"))
                    {
                        return;
                    }
                }
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

                // 初回ガチャ表示日時が当日と違う場合はガチャ一覧パネルの表示
                if (Singleton<SystemManager>.Instance.Now.ToString("yyyyMMdd") != Singleton<SystemManager>.Instance.GachaListDispDay)
                {
                        // When today's yyyyMMdd date differs from GachaListDispDay, the gacha list
                        // panel is inserted over the current screen and the scene does not change.
                        // On a matching date the press goes straight to GachaScene.
                        var ui = SceneController.sharedUI.Insert<GachaListPanelManagerUI>("UI_Panel_GachaList", 211, 1);
                        ui.Init(GachaListPanelManagerUI.Type.NotDispButton);
                }
                else
                {
                    //ガチャシーンへ移動
                    Singleton<SystemManager>.Instance.DiscardPartyChange(
                        () =>
                        {
                            // Clears any previously selected gacha before switching.
                            Singleton<SystemManager>.Instance.SelectGacha = null;
                            ChangeScene("GachaScene",
                                () =>
                                {
                                    EndInformation();
                                });
                        });
                }
                break;

            case "03_Button_Move_Quest":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                Singleton<SystemManager>.Instance.DiscardPartyChange(
                    () =>
                    {
                        ChangeScene("QuestScene",
                            () =>
                            {
                                EndInformation();
                            },
                            true);
                    });
                break;

            case "04_Button_Move_Party":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                Singleton<SystemManager>.Instance.DiscardPartyChange(
                    () =>
                    {
                        ChangeScene("PartyScene",
                            () =>
                            {
                                EndInformation();
                            });
                    });
                break;

            case "05_Button_Move_Shop":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                Singleton<SystemManager>.Instance.DiscardPartyChange(
                    () =>
                    {
                        ChangeScene("ShopScene",
                            () =>
                            {
                                EndInformation();
                            });
                    });
                break;

            case "Button_Friend":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                Singleton<SystemManager>.Instance.DiscardPartyChange(
                    () =>
                    {
                        // Friend first runs DataCheck.CheckAppData as a coroutine and changes
                        // scene only from its first callback; the second callback is null.
                        StartCoroutine (new DataCheck().CheckAppData (
                            () =>
                            {
                                ChangeScene("FriendScene",
                                            () =>
                                            {
                                                EndInformation();
                                            });
                            },
                            null));
                    });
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

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // Caches the timer label that Update writes to. UserBase is read below without a null
        // check, so the user record must be loaded before Init.
        this.hp_timer_label_text = this.hp_timer_label.GetComponent<UILabel>();
        UserBaseViewModel data = SystemManager.Instance.masterData.UserBase;
        //アプリ起動時に、前回の終了時間とスタミナを考慮した復旧シミュレーション
        TimeSpan span = SystemManager.Instance.Now - data.StaminaLasthealtime;
        // Full recovery time minus the seconds since the last heal. With MaxStamina 50, Stamina 40
        // and 1000 seconds elapsed, 10 * 300 - 1000 = 2000 seconds remain.
        hp_recovery_timer = ( data.MaxStamina - data.Stamina ) * Update_Stamina_Seconds - (float)span.TotalSeconds;
    }

    /// <summary>
    /// 運営からのテロップを流す
    /// </summary>
    /// <param name="telopText"></param>
    public void SetInformation( string telopText )
    {
        information.SetActive( true );
        // Null or empty text becomes an empty label. Each call starts the scroll again from
        // MoveTelopLabel.
        this.telopLabel.text = (!string.IsNullOrEmpty(telopText)) ? telopText : string.Empty;
        
        //テロップを流す処理
        MoveTelopLabel();
    }

    /// <summary>
    /// Only hides the ticker object; the label text stays as it was.
    /// </summary>
    public void EndInformation()
    {
        information.SetActive( false );
    }

    /// <summary>
    /// Returns without changing scene, and without running endAction, if the target scene already
    /// has a controller with an active panel whose name contains "Index" or "Home".
    /// </summary>
    public void ChangeScene(string sceneName, System.Action endAction = null, bool isStop = false)
    {
        var sceneController = Singleton<SceneManager>.Instance.GetSceneController(sceneName);
        if (sceneController != null)
        {
            var panelList = sceneController.sceneUI.displayedPanelListInfo;
            foreach( var p in panelList )
            {
                if( p.isActive )
                {
                    if (p.name.IndexOf("Index") >= 0 || p.name.IndexOf("Home") >= 0) {
                        return;
                    }
                }
            }
        }
        // After the change, endAction runs first. Then the simple, character-detail and web-view
        // panels are removed from the shared UI. isStop is passed through unchanged.
        Singleton<SceneManager>.Instance.ChangeScene(sceneName,
                true,
                true,
                () =>
                {
                    if (endAction != null) {
                        endAction();
                    }
                    SceneController.sharedUI.Remove<SimplePanelManager>(2);
                    SceneController.sharedUI.Remove<CharacterDetailInfoSceneManager>(2);
					SceneController.sharedUI.Remove<WebViewDialogPanelManager>(2);
                }, null, isStop);
    }

    /// <summary>
    /// Sets the label's x to its printed text width, then after a 1 second delay moves it to x -0.2
    /// at speed 0.1. On completion iTween calls ReturntelopLabel by name on this object, which
    /// calls back here, so the two form an endless loop that breaks if either method is renamed.
    /// </summary>
    private void MoveTelopLabel()
    {
        telopLabel.transform.localPosition = new Vector2(telopLabel.printedSize.x, telopLabel.transform.localPosition.y);
        Hashtable moveLeft = new Hashtable();
        moveLeft.Add("x", -0.2f);
        moveLeft.Add("speed", 0.1f);
        moveLeft.Add("easetype",iTween.EaseType.linear);
        moveLeft.Add("delay", 1f);
        moveLeft.Add("oncomplete", "ReturntelopLabel");
        moveLeft.Add("oncompletetarget", gameObject);
        iTween.MoveTo(telopLabel.gameObject, moveLeft);
    }
    
    /// <summary>
    /// Resets the same start position, then MoveFrom animates from x 2.0 back to it over 2 seconds
    /// before handing back to MoveTelopLabel by name.
    /// </summary>
    private void ReturntelopLabel()
    {
        telopLabel.transform.localPosition = new Vector2(telopLabel.printedSize.x, telopLabel.transform.localPosition.y);
        Hashtable moveRight = new Hashtable();
        moveRight.Add("x", 2.0f);
        moveRight.Add("time", 2.0f);
        moveRight.Add("oncomplete", "MoveTelopLabel");
        moveRight.Add("oncompletetarget", gameObject);
        iTween.MoveFrom(telopLabel.gameObject, moveRight);
    }

    /// <summary>
    /// Editor context-menu helper that applies the same start position the scroll uses.
    /// </summary>
    [ContextMenu("SettelopLabelPosition")]
    private void SettelopLabelPosition() {
        telopLabel.transform.localPosition = new Vector2(telopLabel.printedSize.x,telopLabel.transform.localPosition.y);
    }

    /// <summary>
    /// Draws the stored stamina directly, which resets dispStamina. The friend badge is refreshed
    /// even when no user record is loaded.
    /// </summary>
    public void UpdateParameter()
    {
        if(SystemManager.Instance.masterData.UserBase != null)
        {
            UserBaseViewModel data = SystemManager.Instance.masterData.UserBase;
            SetStaminaGauge(data.Stamina);
        }

        ViewFriendNotify();
    }

    /// <summary>
    /// Needs a loaded user record. Stamina above MaxStamina counts as limit break: at 60 of 50 the
    /// fill is 1.2, the limit-break label shows 60 and the white overlay appears. Otherwise the
    /// normal label is used. Shown values below zero read as 0.
    /// </summary>
    public void SetStaminaGauge(int newStamina)
    {
        UserBaseViewModel data = SystemManager.Instance.masterData.UserBase;
        this.dispStamina = newStamina;

        staminaGaugeSprite.fillAmount = (float)this.dispStamina / (float)data.MaxStamina;

        bool limit_break = ( newStamina > data.MaxStamina );

        staminaLabel_Now.gameObject.SetActive( !limit_break );
        staminaLabel_LimitBreak.gameObject.SetActive( limit_break );
        
        staminaWhite.gameObject.SetActive(limit_break);

        if( limit_break )
        {
            staminaLabel_LimitBreak.text = string.Format( "{0}", Math.Max( this.dispStamina, 0 ) );
        }
        else
        {
            staminaLabel_Now.text = string.Format( "{0}", Math.Max( this.dispStamina, 0 ) );
        }
        staminaLabel_Max.text = "/" + string.Format("{0}", data.MaxStamina);
    }

    /// <summary>
    /// Only on resume, Init recomputes the countdown from the clock, so time spent in the
    /// background counts toward recovery.
    /// </summary>
    void OnApplicationPause( bool pauseStatus ){
        if( pauseStatus == false ){
            this.Init();
        }
    }

    /// <summary>
    /// The badge shows when there are pending friend requests or a nonzero friend count. It is left
    /// as is if the badge object or the badge data is missing.
    /// </summary>
    private void ViewFriendNotify()
    {
        if(this.friendNotify != null)
        {
            if (SystemManager.Instance.masterData.UserFriendBadge != null)
            {
                this.friendNotify.SetActive(SystemManager.Instance.masterData.UserFriendBadge.FriendRequestNum > 0 || SystemManager.Instance.masterData.UserFriendBadge.FriendNum > 0);
            }
        }
    }
}
