/*
 * Hub panel that opens either the invitation view or serial-code entry. Its title bar returns to
 * the menu list.
 */
using UnityEngine;

public class InvitationAndCampaignPanelManager : UIPanelManager
{
	protected override void Awake()
	{
	}

	public void Init()
	{

		GlobalMenuSceneController menu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		menu.SetTitleBar("招待＆シリアルコード入力", () =>
			{
				this.sceneUI.Pop(2);
				MenuListPanelManager instance = this.sceneUI.Push<MenuListPanelManager>("UI_Panel_MenuList", 1);
				instance.SetGlobalMenu();
			});
		menu.SetFooter();
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		// ボタンごとのハンドル
		switch (caller.name)
		{
			// The invitation panel is opened only inside the success callback, after the invite
			// request has run. InitConnectionList clears the way for a new request list first,
			// then the listener is added, and only then is ExecuteThread started as a coroutine on
			// this panel.
			case "Button_Invation":
				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// サーバー接続準備
				Singleton<ServerDataController>.Instance.InitConnectionList();
				// 招待者情報通信
				MenuConnection menuConnection = new MenuConnection();
        // コネクション追加
        Singleton<ServerDataController>.Instance.AddActionListener(
            menuConnection.GetActionListenerGetInvite(),
			() => {
				// 子パネルアウト
				this.sceneUI.Pop(2);
				// 次に表示するパネルをスタックに積む
				InvitationPanelManager instance = this.sceneUI.Push<InvitationPanelManager>("UI_Panel_Invitation", 1);
				// The view mode is read from master data when the callback runs, not when the
				// button is pressed.
				instance.Init(Singleton<SystemManager>.Instance.masterData.InviteCodeViewMode);
			}
			);
				// サーバー通信
				StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
				break;
			case "Button_Campaign":
				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// 子パネルアウト
				this.sceneUI.Pop(2);
				// パネルをスタックに積む
				InvitationInputPanelManager instance2 = this.sceneUI.Push<InvitationInputPanelManager>("UI_Panel_InvitationInput", 1);
				// パネルのイニシャライズ
				instance2.Init();
				break;
			default:
				base.HandleButton(caller);
				break;
		}
	}
}
