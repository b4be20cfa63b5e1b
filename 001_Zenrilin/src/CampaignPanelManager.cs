/*
 * Shows the campaign banner list from master data and sets the shared title bar so that its back
 * action returns to the invitation-and-campaign panel. A button press closes this panel and opens
 * the serial-code input panel.
 */
using UnityEngine;

public class CampaignPanelManager : UIPanelManager
{
	[SerializeField]
	private BannerList bannerList;

	protected override void Awake()
	{
	}

	public void Init()
	{
		// Call Init after the panel is pushed, because the banners and the title-bar callback are
		// set up here and the Awake override is empty.
		bannerList.Init(Singleton<SystemManager>.Instance.masterData.Banners);
		// グローバルメニュー取得
		GlobalMenuSceneController menu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		// グローバルメニューにタイトルバーのデータをセット
		menu.SetTitleBar("シリアルコード入力", () =>
			{
				this.sceneUI.Pop(2);
				InvitationAndCampaignPanelManager instance = this.sceneUI.Push<InvitationAndCampaignPanelManager>("UI_Panel_InvitationAndCampaign", 1);
				instance.Init();
			});
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		// ボタンごとのハンドル
		switch (caller.name)
		{
			case "":
				break;
			// Any button that is not caught by the case above reaches this branch, so a banner tap
			// leads to the serial-code input panel.
			default:
				// パネルが閉じるように
				sceneUI.Pop(2);
				// パネルをスタックに積む
				InvitationInputPanelManager instance = this.sceneUI.Push<InvitationInputPanelManager>("UI_Panel_InvitationInput", 1);
				// パネルのイニシャライズ
				instance.Init();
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

}
