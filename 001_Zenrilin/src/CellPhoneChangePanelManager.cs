/*
 * Runs the panel where the player sets a password for moving their account to another device. Init
 * wires the title bar's back action to the menu list and reads the transfer ID and expiry from the
 * shared master data. It warns if that expiry has passed, then clears both password fields and
 * shows window1. While the player types, Input_PasswordSubmit and Input_PasswordAgain check the
 * length and lock or unlock the confirmation field. The Set button validates the two entries,
 * queues a register request and an info request on the shared ServerDataController, and on
 * completion shows the new expiry in window2.
 */
using UnityEngine;

public class CellPhoneChangePanelManager : UIPanelManager 
{
    //　引き継ぎ文字列
    private const string TransfarWord_ValidityPeriod = "[F4A460]パスワード 有効期間　[ffff00]";
    private const string TransfarWord_GameId = "引継ぎID:";
    private const string TransfarButtonName_Execute  = "機種変更";

    [SerializeField]
    private UILabel userIdLabel;
    [SerializeField]
    private UILabel dateLabel;
    [SerializeField]
    private UILabel dateLabel2;
    [SerializeField]
    private Transform inputPassword;
    [SerializeField]
    private Transform inputPasswordAgain;
    [SerializeField]
    private Transform inputPasswordAgainLabel;
    [SerializeField]
    private GameObject InputOffSprite;
    [SerializeField]
    private GameObject window1 = null;
    [SerializeField]
    private GameObject window2 = null;

    CellPhonePressEvent cell_phone_press_event;

	protected override void Awake()
	{
		base.Awake();
	}
	
	public void Init()
	{
		GlobalMenuSceneController scene = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		scene.SetTitleBar( TransfarButtonName_Execute , delegate
		{
			// Same pop-and-push sequence as the Button_OK case in HandleButton, so both routes end
			// on the global menu list.
			sceneUI.Pop(2);
			MenuListPanelManager panel_0 = sceneUI.Push<MenuListPanelManager>("UI_Panel_MenuList",1);
			panel_0.SetGlobalMenu();
		},null);

        //　引継ぎIDの表示
        string serverID   = Singleton<SystemManager>.Instance.masterData.Transfer.TransferId;
        System.DateTime c;
        // Expires is nullable; with no stored value the label shows a date 14 days ahead of Now,
        // so the expiry check below cannot fire in that case.
        if (Singleton<SystemManager>.Instance.masterData.Transfer.Expires != null)
        { c = Singleton<SystemManager>.Instance.masterData.Transfer.Expires.Value; }
        else
        { c = Singleton<SystemManager>.Instance.Now.AddDays(14.0f); }
        // The dialog is only a notice: Init carries on and still fills the labels, so the expired
        // date stays on screen behind it.
        if (c < Singleton<SystemManager>.Instance.Now)
        {
            SimplePanelManager panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 210, 1);
            panel.Init("設定したパスワードは期限切れです", "OK", delegate
            {
                panel.sceneUI.Pop(2);
            });
        }
        scene.SetFooter(true);

		//　表示
        userIdLabel.text = TransfarWord_GameId + serverID;
		dateLabel.text = TransfarWord_ValidityPeriod + c.ToString("yyyy/MM/dd HH:mm");
		// Starting state: the confirmation field's label is hidden and InputOffSprite covers it;
		// Input_PasswordAgain and a successful SetButton flip both.
		inputPasswordAgainLabel.gameObject.SetActive(false);
		InputOffSprite.SetActive(true);

		inputPassword.GetComponent<UIInput>().value = "";
		inputPasswordAgain.GetComponent<UIInput>().value = "";
		window1.SetActive( true );
		window2.SetActive( false );

        // Needs a CellPhonePressEvent on this same GameObject, because the result is used without
        // a null check.
        cell_phone_press_event = this.gameObject.GetComponent<CellPhonePressEvent>();
        cell_phone_press_event.Init();
	}

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Set":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

                SetButton();
                break;

            // The case string must match the widget's name exactly as spelled.
            case "InputAngain":
                Input_PasswordAgain();

                break;

            case "Button_OK":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

                sceneUI.Pop(2);
                MenuListPanelManager panel_0 = sceneUI.Push<MenuListPanelManager>("UI_Panel_MenuList", 1);
                panel_0.SetGlobalMenu();
                break;

            default:
                base.HandleButton(caller);
                break;
        }
    }

    public void SetActiveWindow1(bool flg)
    {
        window1.SetActive( flg );
    }

    public void SetActiveWindow2(bool flg)
    {
        window2.SetActive( flg );
    }

    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        switch (caller.name)
        {
            // An unnamed slider stops here instead of reaching the base handler.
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

    //　パスワードの設定
    void SetButton()
    {
        UIInput obj_UIInput = inputPassword.GetComponent<UIInput>();

        // Rejects only when both fields are empty; one empty and one filled falls through to the
        // mismatch branch.
        if ( inputPassword.GetComponent<UIInput>().value.Length<1 && inputPasswordAgain.GetComponent<UIInput>().value.Length<1 )
        {
            SimplePanelManager panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 210, 1);
            panel.Init(
                "パスワードを入力してください",
                "OK",
                delegate
                {
                    panel.sceneUI.Pop(2);
                });
		}
		else if( inputPassword.GetComponent<UIInput>().value != inputPasswordAgain.GetComponent<UIInput>().value )
		{
			SimplePanelManager panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 210, 1);
			panel.Init(
				"パスワードが一致しません\nもう一度入力してください",
				"OK",
				delegate
				{
					panel.sceneUI.Pop(2);
					inputPasswordAgainLabel.gameObject.SetActive(false);
					InputOffSprite.SetActive(true);
					inputPassword.GetComponent<UIInput>().value = "";
					inputPasswordAgain.GetComponent<UIInput>().value = "";
				});
		}
		else
		{
			// The 6 to 12 length rule is not checked again here; only the input handlers below
			// enforce it.
			string strPass = inputPassword.GetComponent<UIInput>().value;

			// Order matters: the queue is reset first, then register is queued before the info
			// request, and ExecuteThread runs them.
			Singleton<ServerDataController>.Instance.InitConnectionList();								// クエリ通信設定
			InitialConnection obc_Conn = new InitialConnection();
			Singleton<ServerDataController>.Instance.AddActionListener(obc_Conn.TransferRegistActionListener(strPass));
			// The callback reads Expires again after the requests, falls back to Now plus 14 days
			// as Init does, and swaps window1 for window2.
			Singleton<ServerDataController>.Instance.AddActionListener(obc_Conn.TransferGetInfoActionListener(),delegate()
			                                                {
					System.DateTime c;
						if (Singleton<SystemManager>.Instance.masterData.Transfer.Expires != null)
					{ c = Singleton<SystemManager>.Instance.masterData.Transfer.Expires.Value; }
						else
					{ c = Singleton<SystemManager>.Instance.Now.AddDays(14.0f); }
					dateLabel2.text = TransfarWord_ValidityPeriod + c.ToString("yyyy/MM/dd HH:mm");
					window1.SetActive( false );
					window2.SetActive( true );
			});
			StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());			// クエリ通信開始
		
			// Runs right after the coroutine starts, before any reply, so the confirmation field
			// is shown while the request is in flight.
			inputPasswordAgainLabel.gameObject.SetActive(true);
			InputOffSprite.SetActive(false);
		}
    }


    //　パスワード再入力
    void Input_PasswordAgain()
    {
		// The first password must be 6 to 12 characters inclusive. For example, 5 or 13 characters
		// clears both fields and locks the confirmation field again, while 6 unlocks it.
		if( inputPassword.GetComponent<UIInput>().value.Length < 6 || inputPassword.GetComponent<UIInput>().value.Length > 12 )
		{
			inputPasswordAgainLabel.gameObject.SetActive(false);
			InputOffSprite.SetActive(true);
			inputPassword.GetComponent<UIInput>().value = "";
			inputPasswordAgain.GetComponent<UIInput>().value = "";
		}
		else
		{
	        inputPasswordAgainLabel.gameObject.SetActive(true);
	        InputOffSprite.SetActive(false);
		}
    }

    /// <summary>
    /// Uses the same 6 to 12 check, but on failure clears only the first field and leaves the
    /// confirmation label as it is.
    /// </summary>
    public void Input_PasswordSubmit()
    {
		if( inputPassword.GetComponent<UIInput>().value.Length < 6 || inputPassword.GetComponent<UIInput>().value.Length > 12 )
		{
			InputOffSprite.SetActive(true);
			inputPassword.GetComponent<UIInput>().value = "";
		}
		else
		{
			InputOffSprite.SetActive(false);
		}
    }
}
