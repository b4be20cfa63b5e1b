/*
 * Sets up the system settings panel. Init wires the back action to the menu list, shows the
 * Android image and hides the other, and seeds the event toggle from the stored device-token flag.
 * It also seeds each volume slider from SoundController and starts the title voice, system effects
 * and home music. Slider callbacks apply the new volume at once and delay a preview sound; the
 * event toggle sends the device token with its new state to the server.
 */
using UnityEngine;

public class SystemSettingPanelManager : UIPanelManager
{
	//画面スライダー
	private UISlider Slider_BGM;
	private UISlider Slider_SE;
	private UISlider Slider_Voice;

	[SerializeField]
	private GameObject			AndriodGameObject;
	[SerializeField]
	private GameObject			IphonrGameObject;

	private ChangeToggle		Toggle_Event;

	protected override void Awake()
	{
		base.Awake();
	}
	
	public void Init()
	{
		GlobalMenuSceneController scene = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		scene.SetTitleBar("設定",delegate
		                      
		{
			sceneUI.Pop(2);
			MenuListPanelManager panel_0 = sceneUI.Push<MenuListPanelManager>("UI_Panel_MenuList",1);
			panel_0.SetGlobalMenu();
		},null);

		////////////////////////////////////////////////////////////////
		// OS判定画像設定
		AndriodGameObject.SetActive ( true );
		IphonrGameObject.SetActive  ( false );
		////////////////////////////////////////////////////////////////

		////////////////////////////////////////////////////////////////
		// イベント情報受取ONOFF
		GameObject o = GameObject.Find("Toggle_Event");
		Toggle_Event = o.GetComponent<ChangeToggle>();
		Toggle_Event.Init(
			Singleton<SystemManager>.Instance.masterData.UserDeviceToken.Enable
		);
		////////////////////////////////////////////////////////////////


		o = GameObject.Find("Slider_BGM");
		// The field is cached before its value is set, so any change callback this assignment
		// triggers already finds the slider.
		Slider_BGM = o.GetComponent<UISlider>();
		Slider_BGM.value = Singleton<SoundController>.Instance.Music.GetVolume();
		
		o = GameObject.Find("Slider_SE");
		Slider_SE = o.GetComponent<UISlider>();
		Slider_SE.value = Singleton<SoundController>.Instance.Effect.GetVolume();
		
		o = GameObject.Find("Slider_Voice");
		Slider_Voice = o.GetComponent<UISlider>();
		Slider_Voice.value = Singleton<SoundController>.Instance.Voice.GetVolume();
		
		//sound
		Singleton<SoundController>.Instance.Voice.SetSceneVoice(SoundConst.SceneVoice.Title, false);
		Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.System);
		Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.Home, true);
	}
	
	public void OnBGMSliderChange() 
	{
		Singleton<SoundController>.Instance.Music.SetVolume(Slider_BGM.value);
	}
	
	public void OnSESliderChange()
	{
		// Debounce: each move cancels the pending preview and schedules it again 0.3 s later. A
		// continuous drag therefore plays the swipe sound once, 0.3 s after the last change.
		// Invoke uses the method name as a string, so renaming OnSECheckPlay breaks the call
		// without an error.
		CancelInvoke("OnSECheckPlay");
		Singleton<SoundController>.Instance.Effect.SetVolume(Slider_SE.value);
		Invoke("OnSECheckPlay",0.3f);
	}
	
	public void OnSECheckPlay()
	{
		Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.Swipe);
	}
	
	public void OnVoiceSliderChange()
	{
		// Same 0.3 s debounce as the effect slider, here previewing the title voice at the new
		// volume.
		CancelInvoke("OnVoiceCheckPlay");
		Singleton<SoundController>.Instance.Voice.SetVolume(Slider_Voice.value);
		Invoke("OnVoiceCheckPlay",0.3f);
	}
	
	public void OnVoiceCheckPlay()
	{
		Singleton<SoundController>.Instance.Voice.PlaySceneVoice(SoundConst.SceneVoice.Title);
	}

	////////////////////////////////////////////////////////////////
	// イベント情報受取ONOFF
	public void ToggleEventAction()
	{
		Debug.Log ("Toggle_Event.enabled:" + Toggle_Event.IsEnable() );

		string						strDevToken	= Singleton<SystemManager>.Instance.masterData.UserDeviceToken.DeviceToken;
		UserinfoConnection 			obc_Conn = new UserinfoConnection();

		// クエリ通信設定
		Singleton<ServerDataController>.Instance.InitConnectionList();		
		// Sends the stored device token with the toggle's current state, then queues the get
		// request second, so it runs after the set request.
		Singleton<ServerDataController>.Instance.AddActionListener( obc_Conn.GetActionListenerSetDeviceToken( strDevToken , Toggle_Event.IsEnable() ) );							
		Singleton<ServerDataController>.Instance.AddActionListener( obc_Conn.GetActionListenerGetDeviceToken() );
		
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());							// クエリ通信開始
	}
	////////////////////////////////////////////////////////////////
}
