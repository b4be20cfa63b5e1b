/*
 * Drives the friend-invitation screen. Init receives an InviteCodeViewModel and stores it. It then
 * sets the title bar's back action and fills the labels and the code input from the model's
 * reward, code, remaining count and input-permission flag. HandleButton routes presses by
 * GameObject name. The share buttons and the input button each reset the shared
 * ServerDataController connection list, add one request with a completion callback, and start its
 * ExecuteThread coroutine. Init must run before the input button is used, because the success
 * dialog reads the stored view model.
 */
using System;
using UnityEngine;


/// <summary>
/// 招待一覧画面マネージャ
/// </summary>
public class InvitationPanelManager : UIPanelManager
{
    [SerializeField]
    private UILabel NumLabel;
    [SerializeField]
    private UILabel IdLabel;
    [SerializeField]
    private UILabel Label_Num2;
    [SerializeField]
    private UIInput input;
    [SerializeField]
    private UISprite sprite_off;

    /// <summary>
    /// Set only by Init. ButtonOK's success dialog reads its Reward, so Init must come before any
    /// code is submitted.
    /// </summary>
    private InviteCodeViewModel invatationCode;

    [SerializeField]
    private UILabel codeLabel;
    [SerializeField]
    private UILabel confirmLabel;

    [SerializeField]
    private GameObject facebook;

    [SerializeField]
    private GameObject twitter;

    [SerializeField]
    private GameObject line;

    [SerializeField]
    private GameObject mail;

    [SerializeField]
    private UIGrid iconGrid;

    private const string InviteWord_InputCode = "招待コード入力";
    private const string InviteWord_InputText = "招待コードを入力してください";
    private const string InviteWord_InputCheck = "正しい招待コードを入力してください";

    /// <summary>
    /// アウェイク
    /// </summary>
    protected override void Awake()
    {
    }

    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        // Hides Facebook and shows Twitter, LINE and mail, then repositions the grid so its layout
        // follows the new active states.
        facebook.SetActive(false);
        twitter.SetActive(true);
        line.SetActive(true);
        mail.SetActive(true);
        iconGrid.Reposition();
    }

    /// <summary>
    /// 画面遷移
    /// </summary>
    /// <param name="getInviteCode">当ビューモデル</param>
    public void Init(InviteCodeViewModel getInviteCode)
    {
        this.invatationCode = getInviteCode;
        GlobalMenuSceneController globalMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        // The back action pops two panels and pushes a fresh invitation-and-campaign panel at
        // depth 1, then initialises it, instead of returning by a single pop.
        globalMenu.SetTitleBar("招待", () => {
            sceneUI.Pop(2);
            InvitationAndCampaignPanelManager panel = sceneUI.Push<InvitationAndCampaignPanelManager>("UI_Panel_InvitationAndCampaign", 1);
            panel.Init();
        }, null, null);
        this.NumLabel.text = string.Format("友達招待でお互いに{0}をゲット！\n※友達がチュートリアル突破でプレゼント", invatationCode.Reward);
        this.IdLabel.text = "あなたの招待コード：" + invatationCode.InviteCode;        

        // A remaining count of zero or below switches to the limit-reached text. For example,
        // RemainingNum 3 takes the else branch and shows "あと3人招待できます".
        if (invatationCode.RemainingNum <= 0)
        {
            NumLabel.text = string.Format("友達を招待すると友達に{0}が\nプレゼントされます", invatationCode.Reward);
            Label_Num2.text = "招待人数の上限に達しました";
        }
        else 
        {
            NumLabel.text = string.Format("友達招待でお互いに{0}をゲット！\n※友達がチュートリアル突破でプレゼント", invatationCode.Reward);
            Label_Num2.text = string.Format("あと{0}人招待できます", invatationCode.RemainingNum);
        }

        // 招待コード入力判定
        if (invatationCode.CanInputInviteCode == 0)
        {// 入力不可の場合
            // A CanInputInviteCode of 0 locks the field with fixed text and shows the off sprite.
            // Any other value clears the field and enables it.
            this.input.value = "入力済みです";
            this.input.enabled = false;
            this.sprite_off.enabled = true;
        }
        else
        {
            this.input.value = string.Empty;
            this.input.enabled = true;
            this.sprite_off.enabled = false;
        }
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        // Buttons are matched by their GameObject name, so a button renamed in the scene falls
        // through to base.HandleButton.
        switch (caller.name)
        {
            case "Button_Facebook":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                FacebookClicked();
                break;

            case "Button_Twitter":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                TwitterClicked();
                break;

            case "Button_Line":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                LineClicked();
                break;

            case "Button_Mail":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                MailClicked();
                break;

            case "Button_Input":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // Plays the push sound, then submits whatever text is currently in the input
                // field.
                ButtonOK();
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

    private void FacebookClicked()
    {
        SendSnsMessage(ZenrilinCode.TargetSNS.Facebook);
    }

    private void LineClicked()
    {
        SendSnsMessage(ZenrilinCode.TargetSNS.LINE);
    }

    private void TwitterClicked()
    {
        SendSnsMessage(ZenrilinCode.TargetSNS.Twitter);
    }

    private void MailClicked()
    {
        SendSnsMessage(ZenrilinCode.TargetSNS.Email);
    }

    private void SendSnsMessage(ZenrilinCode.TargetSNS snsType)
    {
        // The list is reset before the listener is added, and ExecuteThread is started last.
        // ButtonOK keeps the same order.
        var handler = Singleton<ServerDataController>.Instance;

        handler.InitConnectionList();

        var menuConnection = new MenuConnection();
        // The callback is passed with the SNS message master request for snsType. GetTitle and
        // GetMessage are only called inside it, after that request.
        handler.AddActionListener(menuConnection.GetActionListenerGetSnsMessageMaster(snsType),
            () =>
            {
                switch (snsType)
                {
                    case ZenrilinCode.TargetSNS.Email:
                        // Only mail takes a title; the other targets get the message body alone.
                        SNSController.Instance.SendToMail(GetTitle(), GetMessage());
                        break;
                    case ZenrilinCode.TargetSNS.Facebook:
                        SNSController.Instance.SendToFacebook(GetMessage());
                        break;
                    case ZenrilinCode.TargetSNS.LINE:
                        SNSController.Instance.SendToLine(GetMessage());
                        break;
                    case ZenrilinCode.TargetSNS.Twitter:
                        SNSController.Instance.SendToTwitter(GetMessage());
                        break;
                    default:
                        Debug.LogError("SNS Type is unknown.");
                        break;
                }
            }
        );
        StartCoroutine(handler.ExecuteThread());
    }

    private string GetTitle()
    {
        // The title comes from master data and passes through ConvertItem.ConvertSymbol before
        // use. GetMessage treats the body the same way.
        string Title = Singleton<SystemManager>.Instance.masterData.SnsMessageMaster.Title;
        Assets.Common.Scripts.Core.ConvertItem item = new Assets.Common.Scripts.Core.ConvertItem();
        Title = item.ConvertSymbol(Title);

        return Title;
    }

    private string GetMessage()
    {
        string Message = Singleton<SystemManager>.Instance.masterData.SnsMessageMaster.Message;
        Assets.Common.Scripts.Core.ConvertItem item = new Assets.Common.Scripts.Core.ConvertItem();
        Message = item.ConvertSymbol(Message);

        return Message;
    }

    /// <summary>
    /// OKボタンを押した際の処理。
    /// </summary>        
    private void ButtonOK()
    {
        var handler = Singleton<ServerDataController>.Instance;

        handler.InitConnectionList();

        var menuConnection = new MenuConnection();
        // Sends the raw input text as the invite code, with the dialog flow below as the
        // completion callback.
        handler.AddActionListener(menuConnection.GetActionListenerInputInviteCode(input.value), () =>
        {
            // Clears the cached UserGiftsInfo, since the reward has just been delivered as a gift.
            Singleton<SystemManager>.Instance.masterData.UserGiftsInfo = null;

            // The dialog is inserted into the shared UI at depth 210. Its OK action rebuilds the
            // stack like the title bar's back action, then also pops through the dialog's own
            // sceneUI.
            var panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 210);
            panel.Init("招待コードが正しく入力されました\nギフトに『" + invatationCode.Reward + "』が届きました",
                       "OK",
                       () => { sceneUI.Pop(2); sceneUI.Push<InvitationAndCampaignPanelManager>("UI_Panel_InvitationAndCampaign", 1).Init(); panel.sceneUI.Pop(2);} );
        });

        // The request runs only once this coroutine starts; until then the listener is just
        // queued.
        StartCoroutine(handler.ExecuteThread());
    }
}
