/*
 * Data-transfer input panel that reads an ID and password from two UIInput fields. It queues two
 * server requests on ServerDataController, transfer execute and then transfer commit, and starts
 * them in a coroutine. Only the commit request has a success callback; it shows a message panel
 * whose OK button closes both panels and restarts at SplashScene. Back closes the panel without
 * contacting the server.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel;

public class CellphoneInputPanelManager : UIPanelManager
{
	private const string TransfarWord_CheckIdPassLength = "正しいIDとパスワードを入力してください";
	private const string SuccessWord = "正常にゲームデータを引き継ぎました\n以前のデータでゲームを開始します";
	private const string FaildWord = "IDまたはパスワードが一致しません\nもう一度入力してください";

	[SerializeField]
	Transform UserIdInput;

	[SerializeField]
	Transform PasswordInput;

	/// <summary>
    /// Inits this instance.
    /// </summary>
    public void Init ()
    {
		// Clears both fields so that earlier input is not reused.
		UserIdInput.GetComponent<UIInput>().text = null;
		PasswordInput.GetComponent<UIInput>().text = null;
	}

	protected override void Awake ()
	{
		base.Awake();
	}

	#region button
	protected override void HandleButton (UIWidgetActionButton caller)
	{
		switch(caller.name)
		{
		case "Button_Start":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			Button_Start();
			break;
		case "Button_Back":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
			Button_Back();
			break;
		default:
			base.HandleButton(caller);
			break;
		}
	}
	#endregion
	#region slider
	#endregion
	#region toggle
	protected override void HandleSlider (UIWidgetActionSlider caller)
	{
		switch (caller.name)
		{
		case "":
			break;
		default:
			base.HandleSlider (caller);
			break;
		}
	}

	protected override void HandleToggle (UIWidgetActionToggle caller)
	{
		switch (caller.name)
		{
		case "":
			break;
		default:
			base.HandleToggle (caller);
			break;
		}
	}
	#endregion
	/// <summary>
	/// Button_Backボタン.
	/// </summary>
	private void Button_Back()
	{
		sceneUI.Pop(SceneController.Order.Sheet);
	}

	/// <summary>
	/// Button_Startボタン.
	/// </summary>
	private void Button_Start()
	{
		var transferId = UserIdInput.GetComponent<UIInput>().text;
		var transferPassword = PasswordInput.GetComponent<UIInput>().text;
		var initialConnection = new InitialConnection();
		// Resets the connection list before the two listeners are added.
		Singleton<ServerDataController>.Instance.InitConnectionList();

		//引継ぎ情報のチェック
		Singleton<ServerDataController>.Instance.AddActionListener(
			initialConnection.TransferExecuteActionListener(transferId, transferPassword),
            null,
            null);
		
		//引継ぎ情報の反映
		Singleton<ServerDataController>.Instance.AddActionListener(
			initialConnection.TransferCommitActionListener(transferId, transferPassword),
			delegate {
				// The success message panel goes into the shared UI.
				SimplePanelManager simple_panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple",(uint)UnityCommon.UI.Panel.DrawOrder.NextWindow,(int)SceneController.Order.Window);
				simple_panel.Init(SuccessWord, "OK",
					delegate {
						// Closes this scene's sheet and the message panel's sheet before switching
						// to SplashScene.
						sceneUI.Pop((int)SceneController.Order.Sheet);
						simple_panel.sceneUI.Pop((int)SceneController.Order.Sheet);
						Singleton<SceneManager>.Instance.ChangeScene("SplashScene");
					}
				);
			});

		// Runs on this panel, so deactivating the panel stops the coroutine.
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
	}
}
