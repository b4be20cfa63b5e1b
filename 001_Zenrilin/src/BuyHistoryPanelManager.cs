/*
 * Shows how many crystals the user bought and how many were given free, both read from master
 * data, and offers a terms web view. Init must be called after the panel is pushed. It sets the
 * title bar, whose back action pops two levels and pushes a freshly initialised contract panel,
 * just as Button_OK does. Buttons, sliders and toggles not named here fall through to the base
 * panel manager.
 */
using UnityEngine;

public class BuyHistoryPanelManager : UIPanelManager {

	[SerializeField]
	UILabel lableHistory;

	protected override void Awake(){
		base.Awake();
	}

	protected override void HandleButton(UIWidgetActionButton caller){
		switch(caller.name)
		{
		case "Button_OK":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// This sequence repeats the title bar back action in Init, so both exits lead to the
			// same re-initialised contract panel.
			sceneUI.Pop(2);
			ContractPanelManager panel = sceneUI.Push<ContractPanelManager>("UI_Panel_Contract",1);
			panel.Init();
			break;
		
		case "Button_Contract":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// The web view goes into the shared UI, not this panel's sceneUI, so this panel's
			// stack is not popped.
			WebViewDialogPanelManager panelwebview = SceneController.sharedUI.Insert<WebViewDialogPanelManager>("UI_Panel_WebViewDialog",211,1);
			string url = "/Policy/ToysDrivePolicy";
			panelwebview.Init("利用規約", url);
			break;

		default:
			base.HandleButton(caller);
			break;
		}
	}

	protected override void HandleSlider(UIWidgetActionSlider caller){
		switch(caller.name)
		{

		default:
			base.HandleSlider(caller);
			break;
		}
	}

	protected override void HandleToggle(UIWidgetActionToggle caller){
		switch(caller.name)
		{

		default:
			base.HandleToggle(caller);
			break;
		}
	}

	public void Init(){
		GlobalMenuSceneController controller = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		controller.SetTitleBar("購入情報", delegate {
			sceneUI.Pop(2);
			ContractPanelManager panel = sceneUI.Push<ContractPanelManager>("UI_Panel_Contract",1);
			panel.Init();
		}, null, null);

		// The counts are read only once, when Init runs, so the label does not follow later
		// changes.
		lableHistory.text = string.Format("購入分 : {0}個\n無料配布分 : {1}個",
			Singleton<SystemManager>.Instance.masterData.UserBase.CrystalPayNum,
			Singleton<SystemManager>.Instance.masterData.UserBase.CrystalFreeNum);

		controller.SetFooter(true);
	}
}
