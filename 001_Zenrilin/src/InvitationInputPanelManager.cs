/*
 * Serial-code entry panel. Init sets the title bar, whose back action returns to the
 * invitation-and-campaign hub, and fills the heading and prompt labels. The OK button sends the
 * text in the input field to the server.
 */
using UnityEngine;

public class InvitationInputPanelManager : UIPanelManager
{
	/// <summary>
	/// InviteWord_InputCode is used both as the title-bar text and as the heading label.
	/// </summary>
	private const string InviteWord_InputCode = "シリアルコード入力";
	private const string InviteWord_InputText = "シリアルコードを入力してください";
	private const string InviteWord_InputCheck = "正しいシリアルコードを入力してください";

	[SerializeField]
	private UILabel codeLabel;
	[SerializeField]
	private UILabel confirmLabel;
	[SerializeField]
	private UIInput input;

	protected override void Awake()
	{
	}

	public void Init()
	{

		GlobalMenuSceneController menu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		menu.SetTitleBar(InviteWord_InputCode, () =>
			{
				this.sceneUI.Pop(2);
				InvitationAndCampaignPanelManager instance = this.sceneUI.Push<InvitationAndCampaignPanelManager>("UI_Panel_InvitationAndCampaign", 1);
				instance.Init();
			});
		codeLabel.text = InviteWord_InputCode;
		confirmLabel.text = InviteWord_InputText;
		menu.SetFooter();
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		// ボタンごとのハンドル
		switch (caller.name)
		{
			case "Button_OK":

				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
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

	//トグルを反応させかつ他トグルをOFFにする場合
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
	/// シリアルコード取得の処理
	/// </summary>
	private void ButtonOK()
	{
		// サーバー接続準備
		Singleton<ServerDataController>.Instance.InitConnectionList();
		// メニュー通信
		MenuConnection menuConnection = new MenuConnection();
		// The code is read from input.value when OK is pressed, not in Init. On success,
		// UserGiftsInfo in master data is set to null and a message dialog is inserted whose OK
		// button pops that dialog. The second callback passed here is empty.
		Singleton<ServerDataController>.Instance.AddActionListener(
			menuConnection.GetActionListenerInputSerialCode(this.input.value),
			() => {
				Singleton<SystemManager>.Instance.masterData.UserGiftsInfo = null;
				// The dialog goes into SceneController.sharedUI rather than this panel's own
				// sceneUI.
				SimplePanelManager panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 211, 1);
				panel.Init("シリアルコードが正しく入力されました\nギフトにプレゼントが届きました", "OK", () => {
					panel.sceneUI.Pop(2);
				});
			},
			() => {
			}
			);
		// サーバー通信
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
	}
	/// <summary>
	/// 承認を確認します
	/// </summary>
	/// <returns></returns>
	private bool ConfirmFromServer()
	{
		//項目が仮実装なのでシュミレートで承認とする
		return true;
	}
}
