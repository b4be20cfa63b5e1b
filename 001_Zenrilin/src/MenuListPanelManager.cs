/*
 * Top-level menu panel. Init fills the menu list and then sets the global title bar and footer.
 * Each MenuItemType button does one of these: swaps this panel for a sub-panel, runs a server
 * request whose success callback does the swap or scene change, opens a dialog or external page,
 * or returns to the title scene. SetGlobalMenu is public so that sub-panels coming back here can
 * restore the title bar without rebuilding the list.
 */
using UnityEngine;

/// <summary>
/// メニューリストのパネルを制御します
/// </summary>
public class MenuListPanelManager : UIPanelManager
{
	/// <summary>
	/// メニューリスト
	/// </summary>
	[SerializeField]
	private MenuList menuList;

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void Init()
	{
		// メニューリストの初期化
		menuList.Init();
		// グローバルメニューの設定
		SetGlobalMenu();
	}

	/// <summary>
	/// Passes only a title to SetTitleBar, while the sub-panels also pass a back callback.
	/// </summary>
	public void SetGlobalMenu()
	{
		// グローバルメニューを取得
		GlobalMenuSceneController globalMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		// グローバルメニューにタイトルバーのデータをセット
		globalMenu.SetTitleBar("メニュー");
		// グローバルメニューにフッターのデータをセット
		globalMenu.SetFooter();
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		// ボタンを押された時の名称ごとに処理
		switch (caller.name) {
			// Server-backed items follow one order: InitConnectionList, then AddActionListener
			// with the request and a success callback, then ExecuteThread started as a coroutine
			// on this panel. The panel swap happens only inside the callback.
			case "MenuItemType1":
				{
					// サウンド再生
					Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
					// サーバー接続準備
					Singleton<ServerDataController>.Instance.InitConnectionList();
					// バナー通信
					BannerConnection bannerConnection = new BannerConnection();
					// コネクション追加
					Singleton<ServerDataController>.Instance.AddActionListener(
							bannerConnection.GetActionListenerGetBanner(),
							() => {
								// 子パネルアウト
								this.sceneUI.Pop(2);
								// 次に表示するパネルをスタックに積む
								NewsBannersPanelManager panel = this.sceneUI.Push<NewsBannersPanelManager>("UI_Panel_NewsPanel", 1);
								// パネルの初期化
								panel.Init();
							});
				}
				// サーバー通信
				StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
				break;
			// Items 2, 4 and 6 open their panel directly, without any server request.
			case "MenuItemType2":
				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// 子パネルアウト
				this.sceneUI.Pop(2);
				// 次に表示するパネルをスタックに積む
				InvitationAndCampaignPanelManager instance2 = this.sceneUI.Push<InvitationAndCampaignPanelManager>("UI_Panel_InvitationAndCampaign", 1);
				// 招待キャンペーンパネルの初期化
				instance2.Init();
				break;
			// The archive request is built only once the CheckAppData coroutine calls its
			// callback, and it ends in a scene change rather than a panel swap.
			case "MenuItemType3":
				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// 起動時のチェックを行ってから処理を行う
				StartCoroutine(
						new DataCheck().CheckAppData(
						() => {
						// サーバー接続準備
						Singleton<ServerDataController>.Instance.InitConnectionList();
						// アーカイブパネル通信
						MenuConnection menuConnection = new MenuConnection();
						// コネクション追加
						Singleton<ServerDataController>.Instance.AddActionListener(
								menuConnection.GetActionListenerUserArchiveCharacters(),
								() => {
									// シーン遷移
									Singleton<SceneManager>.Instance.ChangeScene("ArchiveCharacterScene", true, true);
								});
						// サーバー通信
						StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
					}));
				break;
			case "MenuItemType4":
				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// 子パネルアウト
				this.sceneUI.Pop(2);
				// 次に表示するパネルをスタックに積む
				SystemSettingPanelManager instance4 = this.sceneUI.Push<SystemSettingPanelManager>("UI_Panel_SystemSetting", 1);
				// システム設定パネルの初期化
				instance4.Init();
				break;
			// The help page opens in a web-view dialog inserted into the shared UI, and this panel
			// is not popped.
			case "MenuItemType5":
				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// シーンのUIに新規で作成する
				WebViewDialogPanelManager instance5 = SceneController.sharedUI.Insert<WebViewDialogPanelManager>("UI_Panel_WebViewDialog", 211, 1);
				// ヘルプのURL
				string url = "/Help";
				// WEBビューの初期化
				instance5.Init("ヘルプ", url, true);
				break;
			case "MenuItemType6":
				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// 子パネルアウト
				this.sceneUI.Pop(2);
				// 次に表示するパネルをスタックに積む
				ContractPanelManager instance6 = this.sceneUI.Push<ContractPanelManager>("UI_Panel_Contract", 1);
				// 契約パネルの初期化
				instance6.Init();
				break;
			// Fetches transfer info before showing the phone-change panel, using the same
			// request-then-callback order as item 1.
			case "MenuItemType7":
				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// サーバー接続準備
				Singleton<ServerDataController>.Instance.InitConnectionList();
				{
					// 初期通信
					InitialConnection initialCon = new InitialConnection();
					// リスナー追加
					Singleton<ServerDataController>.Instance.AddActionListener(
							initialCon.TransferGetInfoActionListener(),
							() => {
								this.sceneUI.Pop(2);
								CellPhoneChangePanelManager instance = this.sceneUI.Push<CellPhoneChangePanelManager>("UI_Panel_CellPhoneChange", 1);
								instance.Init();
							}
						);

				}
				// サーバー通信
				StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
				break;

			case "MenuItemType8":
				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// Opens the contact form in the device's browser without changing panels.
				Application.OpenURL("https://contact.example/form");
				break;
			// Pops this panel and calls EndAll on the global menu before changing to the title
			// scene.
			case "MenuItemType9":
				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// 子パネルアウト
				this.sceneUI.Pop(2);
				// 終了処理
				Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>().EndAll();
				// タイトルシーンに遷移
				Singleton<SceneManager>.Instance.ChangeScene("TitleScene", true, true);
				break;
			// Names not matched above are passed to the base handler.
			default:
				base.HandleButton(caller);
				break;
		}
	}
}
