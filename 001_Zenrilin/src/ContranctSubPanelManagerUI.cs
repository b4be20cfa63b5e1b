/// <summary>
/// Handles the buttons of the terms-and-other sub-panel. Most buttons insert an in-app web dialog
/// on a server-relative policy path; one hands a full address to the browser through an existing
/// dialog. Init sets the title bar, whose back action rebuilds the contract panel.
/// </summary>
public class ContranctSubPanelManagerUI : UIPanelManager
{
	//ダイアログ出力用
	private WebViewDialogPanelManager webViewNewsPanel;
	/// <summary>
	/// Holds only the most recently opened address, because every case overwrites it.
	/// </summary>
	private string url;
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch(caller.name)
		{
		// Contract1, 2, 3 and 5 share one pattern: play the button sound, insert a new web dialog,
		// and open a relative policy path under the same title.
		case "Contract1":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			webViewNewsPanel = SceneController.sharedUI.Insert<WebViewDialogPanelManager> ("UI_Panel_WebViewDialog", 211, 1);
			url = "/Policy/ToysDrivePolicy";
			webViewNewsPanel.Init ("ヘルプ", url, true);
			break;
		case "Contract2":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			webViewNewsPanel = SceneController.sharedUI.Insert<WebViewDialogPanelManager> ("UI_Panel_WebViewDialog", 211, 1);
			url = "/Policy/PaymentServicesAct?id=1";
			webViewNewsPanel.Init ("ヘルプ", url, true);
			break;
		case "Contract3":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			webViewNewsPanel = SceneController.sharedUI.Insert<WebViewDialogPanelManager> ("UI_Panel_WebViewDialog", 211, 1);
			url = "/Policy/ActOnSpecifiedCommercialTransactions?id=1";
			webViewNewsPanel.Init ("ヘルプ", url, true);
			break;
		case "Contract5":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			webViewNewsPanel = SceneController.sharedUI.Insert<WebViewDialogPanelManager> ("UI_Panel_WebViewDialog", 211, 1);
			url = "/Policy/StaffCredits";
			webViewNewsPanel.Init ("ヘルプ", url, true);
			break;
		case "Contract4":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// Unlike the other cases, this one looks up an existing web dialog with Find instead
			// of inserting one, and passes a full address to BrowserUse.
			webViewNewsPanel = SceneController.sharedUI.Find<WebViewDialogPanelManager>("UI_Panel_WebViewDialog");
			url = "http://www.publisher.example/company/privacy.html";
			webViewNewsPanel.BrowserUse(url);
			break;
		// Contract6 does nothing. The default also ignores unknown names instead of passing them
		// to base.HandleButton, unlike the slider and toggle handlers.
		case "Contract6":
			
			break;
		default:
			break;
		}
		
		
		
	}

	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
		switch(caller.name)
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
		switch(caller.name)
		{
		case "":
		
			break;
		default:
			base.HandleToggle(caller);
			break;
		}
	}
	
	public void Init()
	{
		GlobalMenuSceneController scene = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		scene.SetTitleBar("規約・その他", delegate
		{
			// Pops, then pushes ContractPanelManager and calls its own Init, so the back button
			// rebuilds that panel from scratch.
			sceneUI.Pop(2);
			ContractPanelManager panel_0 = sceneUI.Push<ContractPanelManager>("UI_Panel_Contract",1);
			panel_0.Init();
		});
		scene.SetFooter(true);
	}
}
