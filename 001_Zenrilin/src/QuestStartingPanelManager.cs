/*
 * Departure confirmation panel. Init stores the guest and shows the guest's icon, sets up the
 * party change button and title bar, and shows a story marker when the uncleared stage has a start
 * or end story. A party deck object is instantiated from quest_party_character_world and its Deck
 * child handed to buttonPartyChange. OnEnable or Init creates it when missing, and OnDisable or
 * OnDestroy destroys it. Start sends the quest start and user data requests, and once the user
 * data request succeeds, switches to the story or game scene.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Quest;
using Zenrilin.Core.ViewModel.User;
using System.Linq;
using static ZenrilinCode;

public class QuestStartingPanelManager : UIPanelManager
{
    [SerializeField] public ButtonPartyChange3D buttonPartyChange;
	[SerializeField] private QuestStartingCharactersIcon guestCharacter;
	[SerializeField] private GameObject story_icon;


	private QuestGuestUserViewModel guest;
	public GameObject quest_party_character_world;//どこから持ってきたキャラクターを使用するか
	/// <summary>
	/// The live deck instance. It is null after a disable, and both OnEnable and Init recreate it,
	/// so Init works whether or not OnEnable ran first.
	/// </summary>
	GameObject use_quest_party_character_world;//使用するキャラクターは仮なのでOBJのクラス

	protected override void Awake ()
	{
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//PartyDeckを生成
	private void OnEnable() {
		if (use_quest_party_character_world == null)
		{
			use_quest_party_character_world = Instantiate(quest_party_character_world, Vector3.zero, Quaternion.identity) as GameObject;
			buttonPartyChange.SetPartyDeck(use_quest_party_character_world.transform.FindChild("Deck").gameObject.GetComponent<PartyDeckManager>());
		}

	}

	//PartyDeckを削除
	private void OnDisable(){

		Destroy(use_quest_party_character_world);
		use_quest_party_character_world = null;

	}

	//PartyDeckを削除
	private void OnDestroy(){

		Destroy(use_quest_party_character_world);
		use_quest_party_character_world = null;

	}
	
	protected override void HandleButton(UIWidgetActionButton caller){
		var name = caller.name;
		switch(name){
		case "Button_Start":
			// A true result from the member check hides the deck and returns without sending
			// anything.
			if(new CharacterMemberCheck().Execute()){
				use_quest_party_character_world.SetActive(false);
				return;
			}
				
			var EquipCharacter = MasterDataSelecter.GetGuestUserEquipCharacter();

			//Partyの情報更新
			foreach(var party in Singleton<SystemManager>.Instance.masterData.UserPartyBase){
				// Only the party whose id matches the deck selection gets UsingFlg true; every
				// other party is cleared.
				party.UsingFlg = (party.PartyId == buttonPartyChange.deckID);
			}

			Singleton<SystemManager>.Instance.party_id = buttonPartyChange.deckID;
			//データの送受信
			Singleton<ServerDataController> .Instance.InitConnectionList();
			Singleton<ServerDataController> .Instance.AddActionListener(new QuestConnection().GetActionListenerQuestStart(Singleton<SystemManager>.Instance.selectStage.StageId, Singleton<SystemManager>.Instance.party_id, Singleton<SystemManager>.Instance.selectButtleGuestId, EquipCharacter.EquipId), null , null);
			Singleton<ServerDataController> .Instance.AddActionListener(new UserinfoConnection().GetActionListenerUserBaseData(), () => {
				ChengeNextScene();
			} , null);
			StartCoroutine(Singleton<ServerDataController> .Instance.ExecuteThread());

			break;
		default :
			base.HandleButton(caller);
			break;
		}
	}
	
	protected override void HandleSlider(UIWidgetActionSlider caller){
		var name = caller.name;
		switch(name){
		case "":
			break;
		default :
			base.HandleSlider(caller);
			break;
		}
	}
	
	protected override void HandleToggle(UIWidgetActionToggle caller){
		var name = caller.name;
		switch(name){
		case "":
			break;
		default :
			base.HandleToggle(caller);
			break;
		}
	}

	public void Init(QuestGuestUserViewModel guest){

		//PartyDeckを生成
		if (use_quest_party_character_world == null)
		{
			use_quest_party_character_world = Instantiate(quest_party_character_world, Vector3.zero, Quaternion.identity) as GameObject;
			buttonPartyChange.SetPartyDeck(use_quest_party_character_world.transform.FindChild("Deck").gameObject.GetComponent<PartyDeckManager>());
		}

		this.guest = guest;
		// The deck manager must exist at this point, which is why Init creates the deck first.
		buttonPartyChange.party_deck_manager.guest_id = this.guest.GameId;

		guestCharacter.Init(guest.UserEquipCharacter);
		buttonPartyChange.Init();

		SetGlobalMenu();

		//Partyはデフォルトで表示される
		if (use_quest_party_character_world != null)
		{
			use_quest_party_character_world.SetActive(true);
		}

		if(isCheckStory()){
			story_icon.SetActive(true);
		}else{
			story_icon.SetActive(false);
		}
	}
	
	public void SetGlobalMenu(){
		GlobalMenuSceneController gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		// The back action pops this panel and pushes the guest select panel again, which restores
		// that panel's title bar.
		gm.SetTitleBar("出発確認", () => {
			//ステートを一つ戻す
			sceneUI.Pop(2);
			GuestSelectPanelManager panel = sceneUI.Push<GuestSelectPanelManager>("UI_Panel_GuestSelect", 1);
			panel.SetGlobalMenu();
		});
	}

	//サーバにデータが送られた後に呼ばれる
	public void ChengeNextScene(){
		//storyに行くか行かないか
		var quest = Singleton<SystemManager>.Instance.masterData.QuestStageMaster.First(x => x.StageId == Singleton<SystemManager>.Instance.selectStage.StageId);
		
		//すべてのパネルクラスと、左クリックテキストを削除
		GlobalMenuSceneController global_menu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		// EndAll clears the global menu before the per-run kill data is reset and the scene
		// changes.
		global_menu.EndAll();
		
		//キルスコアをここでリセットする
		Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel = new Zenrilin.Core.ViewModel.Quest.UserQuestKpiViewModel();
		//♦キルスコア記録
		Singleton<BattleDataMining>.Instance.Reset();
		
		string scene_id;
		
		//シーンの切り替えを行う
		if ((!Singleton<SystemManager>.Instance.selectStage.IsClear) && (quest.StartStoryId > 0)) {
			Singleton<SystemManager>.Instance.selectStoryId = quest.StartStoryId;
			
			if(Singleton<SystemManager>.Instance.selectStage.StageId == 10101  ||
			   Singleton<SystemManager>.Instance.selectStage.StageId == 10102 ){
				Singleton<SystemManager> .Instance.storyNext = StorySceneController.Next.TutorialBattle;
			}else{
				Singleton<SystemManager>.Instance.storyNext = StorySceneController.Next.Battle;
			}
			scene_id = "StoryScene";
		} else {
			scene_id = "GameScene";
		}

		// The scene change callback only hides the deck; destroying it is left to OnDisable or
		// OnDestroy.
		Singleton<SceneManager>.Instance.ChangeScene(scene_id, true, true, () => {
			if (use_quest_party_character_world != null)
			{
				use_quest_party_character_world.SetActive(false);
			}
		});
	
	}

	private bool isCheckStory(){

		// First throws if no master stage matches the selected id. Unlike ChengeNextScene, an end
		// story also counts here, so the marker can show for a stage that goes straight to battle.
		var quest = Singleton<SystemManager>.Instance.masterData.QuestStageMaster.First(x => x.StageId == Singleton<SystemManager>.Instance.selectStage.StageId);
		if(!Singleton<SystemManager>.Instance.selectStage.IsClear) {
			if(quest.StartStoryId > 0 || quest.EndStoryId > 0){
				return true  ;
			}
		}

		return false;
	}

	/// <summary>
	/// Hides the deck while the character detail panel is open. The detail panel's close callback
	/// shows the deck again and restores this panel's title bar. A null icon does nothing beyond
	/// the log.
	/// </summary>
	private void CharaDetailView(QuestStartingCharactersIcon icon) {

		Debug.Log(icon);

		if (icon != null) {
			//PartyDeckを隠す
			if (use_quest_party_character_world != null)
			{
				use_quest_party_character_world.SetActive(false);
			}

			var setActivePanel = SceneController.sharedUI.Insert<CharacterDetailInfoSceneManager>("UI_Panel_CharacterDetailInfo", 99, 1);
			setActivePanel.Init(icon.equipCharacter, () => {
				//PartyDeckを表示放
				if (use_quest_party_character_world != null)
				{
					use_quest_party_character_world.SetActive(true);
				}
				SetGlobalMenu();
			});
		}

	}
}
