/*
 * Drives the terms-and-other panel. Init sets the global title bar, whose back action returns to
 * the menu list, and then sets the footer. Each of the three known buttons plays the push sound,
 * pops this panel, and inserts a sub-panel for terms, name change or purchase history before
 * initialising it. Any other button goes to the base handler.
 */
using UnityEngine;

/// <summary>
/// 契約パネルマネージャ
/// </summary>
public class ContractPanelManager : UIPanelManager
{
	/// <summary>
	/// 初期化---------------------------------------------------------------
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// Call Init after the panel is pushed. The title-bar callback pops this panel and pushes the
	/// menu list, then calls SetGlobalMenu rather than Init, so the menu list items are not set up
	/// again on the way back.
	/// </summary>
	public void Init()
	{
		// グローバルメニュー取得
		GlobalMenuSceneController menu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		// グローバルメニューにタイトルバーのデータをセット
		menu.SetTitleBar("規約・その他", () =>
			{
				this.sceneUI.Pop(2);
				MenuListPanelManager instance = this.sceneUI.Push<MenuListPanelManager>("UI_Panel_MenuList", 1);
				instance.SetGlobalMenu();
			});

		menu.SetFooter();
	}

	protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            // The three cases differ only in the panel type and prefab name. Each one uses Insert,
            // whereas the title-bar back action uses Push.
            case "Button_Contracts":
                // サウンド再生
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // 子パネルアウト
                this.sceneUI.Pop(2);
                // 次に表示するパネルをスタックに積む
                ContranctSubPanelManagerUI instance = this.sceneUI.Insert<ContranctSubPanelManagerUI>("UI_Panel_ContranctSub", 99, 1);
                // 契約パネルの初期化
                instance.Init();
				break;
			case "Button_ChangeName":
				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// 子パネルアウト
				this.sceneUI.Pop(2);
				// 次に表示するパネルをスタックに積む
				ChangeNamePanelManager instance2 = this.sceneUI.Insert<ChangeNamePanelManager>("UI_Panel_ChangeName", 99, 1);
				// 名前変更パネルの初期化
				instance2.Init();
				break;
			case "Button_BuyHistory":
				// サウンド再生
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// 子パネルアウト
				this.sceneUI.Pop(2);
				// 次に表示するパネルをスタックに積む
				BuyHistoryPanelManager instance3 = this.sceneUI.Insert<BuyHistoryPanelManager>("UI_Panel_BuyHistory", 99, 1);
				// 購入履歴パネルの初期化
				instance3.Init();
				break;
			default:
                base.HandleButton(caller);
                break;
        };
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

}
