/*
 * Panel for choosing which character to evolve. Init fills the evolution list and sets the title
 * bar. Tapping an icon pops this panel and pushes the confirmation panel, initialised with the
 * tapped icon. The title bar's back action pops the panel and returns to the party index panel.
 */
using UnityEngine;


using Zenrilin.Core.ViewModel.Master;

public class EvolutionBaseSelectPanelManager : UIPanelManager {

	public CharacterListEvolution characterList;

	#region 初期化
	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake() {
		base.Awake();
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
	}
	#endregion

	#region イベントハンドリング
	/// <summary>
	/// The switch has only a default, so every button reaches the icon check below; a button
	/// without a CharacterIconEvolution does nothing here and is not passed to the base class.
	/// </summary>
	protected override void HandleButton(UIWidgetActionButton caller) {
		switch(caller.name) {
		default:
			break;
		}

		CharacterIconEvolution core = caller.gameObject.GetComponent<CharacterIconEvolution>();
		if(core != null) {
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			sceneUI.Pop(2);
			// The confirmation panel keeps a reference to this icon and reads its recipe and
			// materials from it.
			EvolutionConfirmationPanelManager manager = sceneUI.Push<EvolutionConfirmationPanelManager>("UI_Panel_EvolutionConfirmation");
			manager.Init(core);
		}
	}

	protected override void HandleSlider(UIWidgetActionSlider caller) {
		switch(caller.name){
		case "":
			break;
		default:
			base.HandleSlider(caller);
			break;
		}
	}

	protected override void HandleToggle(UIWidgetActionToggle caller) {
		switch(caller.name){
		case "":
			break;
		default:
			base.HandleToggle(caller);
			break;
		}
	}
	#endregion

	public void Init() {
		characterList.Init();
		SetGlobalMenu();
	}

	public void SetGlobalMenu() {
		GlobalMenuSceneController global = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		global.SetTitleBar("進化キャラ選択", () => {
			sceneUI.Pop(2);
			PartyIndexPanelManager manager = sceneUI.Push<PartyIndexPanelManager>("UI_Panel_PartyIndex");
			manager.Init(-1);
		}, null);
	}
}
