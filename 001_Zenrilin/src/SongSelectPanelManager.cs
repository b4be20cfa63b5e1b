/*
 * Song selection panel: Init fills the song list and sets a title bar. Choosing a song closes this
 * panel, opens party edit with that song's passive skill, and rebuilds the global menu.
 */
using System.Security.Cryptography;
using SpicyPixel.Threading;
using JsonFx.Json;

public class SongSelectPanelManager : UIPanelManager {
	public ScrollViewSongList songList;

	protected override void Awake () {
		base.Awake ();
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
		case "":
			break;
		default:
			// Only buttons carrying ButtonSongList react; any other button name is dropped without
			// calling the base handler.
			var button = caller.gameObject.GetComponent<ButtonSongList>();
			if(button != null){
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

				// Closes this panel before pushing party edit, then applies the chosen song's
				// passive skill id to it.
				sceneUI.Pop(2);
				var pemp = sceneUI.Push<PartyEditPanelManager>("UI_Panel_PartyEdit",1);
				pemp.ChengePassiveskill(button.passiveSkillMaster.PassiveSkillId);
				pemp.SetGlobalMenu();
			}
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

	public void Init(){

		// songList has to be assigned on this component, since Init calls it directly.
		songList.Init ();
		SetGlobalMenu();

	}

	/// <summary>
	/// The title bar's back action reopens party edit without changing the passive skill.
	/// </summary>
	public void SetGlobalMenu()
	{
		GlobalMenuSceneController gmc = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		//ボタンの追加
		gmc.SetTitleBar("音楽セット", () => { 
			sceneUI.Pop(2);
			var pemp = sceneUI.Push<PartyEditPanelManager>("UI_Panel_PartyEdit",1);
			pemp.SetGlobalMenu();
		},null,null);

	}
}
