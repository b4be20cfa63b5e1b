/*
 * Lets the user type a new nickname and send it to the server, then returns to the contract panel
 * on success. Init clears the input and greys out and disables the OK button. OnSelectInput and
 * OnDeselectInput turn the button off while editing and back on only if text remains. ButtonOK
 * queues two server actions, the nickname change and a reload of user base data, then runs them in
 * a coroutine.
 */
using UnityEngine;

public class ChangeNamePanelManager : UIPanelManager {

	[SerializeField]
	UIInput labelName;

	[SerializeField]
	GameObject button_ok;

	protected override void Awake(){
		base.Awake();
	}

	public void Init(){
		GlobalMenuSceneController controller = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		controller.SetTitleBar("名前変更", delegate {
			sceneUI.Pop(2);
			ContractPanelManager panel = sceneUI.Push<ContractPanelManager>("UI_Panel_Contract",1);
			panel.Init();
		}, null, null);

		labelName.value = "";
		controller.SetFooter(true);
		// Turning off the collider is what blocks taps; the grey tint of 100/255 per channel only
		// shows that the button is disabled.
		button_ok.GetComponent<Collider>().enabled = false;
		button_ok.GetComponentInChildren<UISprite>().color = new Color(100/255f,100/255f,100/255f,1.0f);
		button_ok.GetComponentInChildren<UILabel>().color = new Color(100/255f,100/255f,100/255f,1.0f);
	}
	protected override void HandleButton(UIWidgetActionButton caller){
		switch(caller.name)
		{
		case "ButtonOK":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			ButtonOK();
			break;

		// Taps on the input field are caught here so they never reach base.HandleButton.
		case "Input_name":
			//Nothing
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

	public void OnSelectInput(){
		// OK stays off while editing and can only be tapped after OnDeselectInput checks the final
		// text.
		button_ok.GetComponent<Collider>().enabled = false;
		button_ok.GetComponentInChildren<UISprite>().color = new Color(100/255f,100/255f,100/255f,1.0f);
		button_ok.GetComponentInChildren<UILabel>().color = new Color(100/255f,100/255f,100/255f,1.0f);
	}

	public void OnDeselectInput(){
		if(labelName.value.Length > 0){
			button_ok.GetComponent<Collider>().enabled = true;
			button_ok.GetComponentInChildren<UISprite>().color = new Color(1,1,1,1);
			button_ok.GetComponentInChildren<UILabel>().color = new Color(1,1,1,1);
		}else{
			button_ok.GetComponent<Collider>().enabled = false;
			button_ok.GetComponentInChildren<UISprite>().color = new Color(100/255f,100/255f,100/255f,1.0f);
			button_ok.GetComponentInChildren<UILabel>().color = new Color(100/255f,100/255f,100/255f,1.0f);
		}
	}

	void ButtonOK(){
		// Names of 1 to 9 characters are accepted; a 10-character name takes the else branch and
		// gets the length message.
		if(labelName.value.Length <= 9 && labelName.value.Length >= 1){
			Singleton<ServerDataController>.Instance.InitConnectionList();

			MenuConnection connection = new MenuConnection();
			Singleton<ServerDataController>.Instance.AddActionListener(connection.GetActionListenerChangeNickName(labelName.value), null, null);

			UserinfoConnection ucon = new UserinfoConnection();
			// The return to the contract panel hangs on the second queued action, the user data
			// reload, not on the nickname change itself.
			Singleton<ServerDataController>.Instance.AddActionListener(ucon.GetActionListenerUserBaseData(), ()=>{

				sceneUI.Pop(2);
				ContractPanelManager panel = sceneUI.Push<ContractPanelManager>("UI_Panel_Contract",1);
				panel.Init();

			}, ()=>{
				Debug.Log("Error name change");
			});

		
			// The coroutine runs on this panel's MonoBehaviour, so its lifetime is tied to this
			// panel's GameObject.
			StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0f));

		}else{
			labelName.gameObject.SetActive(true);
			SimplePanelManager panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple",201,1);

			if(labelName.value.Length > 9){
				panel.Init("入力されている文字が9文字を超えています", "OK", ()=>{
					// The dialog is popped from its own sceneUI, the shared UI it was inserted
					// into, not from this panel's.
					panel.sceneUI.Pop(2);
				}, null, null);
			}

		}
	}
}
