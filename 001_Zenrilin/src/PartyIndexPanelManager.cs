/*
 * Party index screen: owns a 3D party world instantiated from a prefab while the panel is enabled
 * and destroyed on disable or destroy. It hands the world's Deck child PartyDeckManager to
 * ButtonPartyChange3D. Each button hides the world, then pops and pushes the chosen screen; a
 * tapped slot icon opens character select. Init loads a deck and shows the world again.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;

public class PartyIndexPanelManager : UIPanelManager {

	//パーティレジスト全体の登録数
	private const int MemberObjectNum = 5;

	/// <summary>
	/// Live copy of party_character_world; null until the panel is enabled and again after it is
	/// disabled.
	/// </summary>
	private GameObject use_party_character_world;

	[SerializeField] public ButtonPartyChange3D buttonPartyChange;
	
	public GameObject party_character_world;

	protected override void Awake () {
	}

	private void Start () {
		// Start and OnEnable share this null check, so only one world exists whichever runs first.
		if(use_party_character_world == null){
			// The copy's child named Deck supplies the PartyDeckManager; if FindChild returns
			// null, the next step throws.
			use_party_character_world = Instantiate(party_character_world, Vector3.zero, Quaternion.identity) as GameObject;

			//PartyDeckManager分離部分
			buttonPartyChange.SetPartyDeck(use_party_character_world.transform.FindChild("Deck").gameObject.GetComponent<PartyDeckManager>());

		}

	}

	private void Update () {

	}

	private void OnEnable(){
		if(use_party_character_world == null){
			use_party_character_world = Instantiate(party_character_world, Vector3.zero, Quaternion.identity) as GameObject;

			//PartyDeckManager分離部分
			buttonPartyChange.SetPartyDeck(use_party_character_world.transform.FindChild("Deck").gameObject.GetComponent<PartyDeckManager>());

		}
	}

	private void OnDisable(){
		// Clearing the field lets OnEnable build a fresh world when the panel comes back.
		Destroy(use_party_character_world);
		use_party_character_world = null;
	}

	private void OnDestroy(){
		Destroy(use_party_character_world);
		use_party_character_world = null;
	}

	protected override void HandleButton(UIWidgetActionButton caller) {

		Debug.Log ("[HandleButton] Start :" + caller.name);

		//共通ボタン
		if(use_party_character_world != null){
			// Hidden before any branch, so every navigation leaves the world inactive; Init turns
			// it back on.
			use_party_character_world.SetActive(false);
		}

		

		switch (caller.name) {
		case "Button_Move_PartyCharacterList":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			sceneUI.Pop(2);
			var o_Party01 = sceneUI.Push<PartyCharacterListPanelManager>("UI_Panel_PartyCharacterList", 1);
			o_Party01.Init(true);
			return;
		case "Button_Move_CharacterSale":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			sceneUI.Pop(2);
			var o_Party02 = sceneUI.Push<CharacterSalePanelManager>("UI_Panel_CharacterSale", 1);
			o_Party02.Init();
			return;
		case "Button_Move_PartyEdit":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			sceneUI.Pop(2);
			var o_Party03 = sceneUI.Push<PartyEditPanelManager>("UI_Panel_PartyEdit", 1);
			// Carries the current deckID, so the edit screen opens on the deck shown here.
			o_Party03.Init(buttonPartyChange.deckID);
			return;
		case "Button_Move_PartyCharacterFusion":	//キャラクター強化
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			sceneUI.Pop(2);
			var o_Party04 = sceneUI.Push<FusionBaseSelectPanelManager>("UI_Panel_FusionBaseSelect", 1);
			o_Party04.Init();


			return;
		case "Button_Move_CharacterEvolution":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			sceneUI.Pop(2);
			var o_Party05 = sceneUI.Push<EvolutionBaseSelectPanelManager>("UI_Panel_EvolutionBaseSelect", 1);
			o_Party05.Init();

			return;
		}

		PartyCharactersIconIndex icon = caller.GetComponent<PartyCharactersIconIndex>();
		if (icon != null) {

			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			sceneUI.Pop(2);
			var o_Party = sceneUI.Push<PartyEditCharacterSelectPanelManager>("UI_Panel_PartyEditCharacterSelect", 1);
			
			// true tells the select panel to return to this index screen from its back action.
			o_Party.Init(icon.positionId, buttonPartyChange, true);


		}

	}

	/// <summary>
	/// Called without an argument, -1 is passed on to ButtonPartyChange.Init.
	/// </summary>
	public void Init(int initDeckID = -1){

		//パーティ初期化
		buttonPartyChange.Init(initDeckID);

		//共通部分更新
		SetGlobalMenu();

		// Relies on the world existing, which OnEnable ensures for an enabled panel.
		use_party_character_world.SetActive(true);
	}

	public void SetGlobalMenu()
	{
		var gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		// Passes null for both callbacks, unlike the edit and select screens, which pass a back
		// action.
		gm.SetTitleBar
		(
			"パーティ"
			,null
			,null
		);


	}
}
