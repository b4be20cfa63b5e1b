/*
 * Boots a debug scene from inspector toggles. Awake can add a status bar component, and Start
 * prepares defaults: an empty GameStandardMaster if none exists, the JSON flag, the scene UI and
 * the sound header. On the first Update, LoadMasterData builds one ActionListener per enabled
 * toggle and runs them through ServerDataController. On success, or when nothing was requested,
 * StartEvent optionally loads GlobalMenuScene and sets the header and footer. Finally EventExecute
 * hides the loading screen, clears the shared UI and fires onEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.Quest;

public class DebugScene : Singleton<DebugScene> {
	/// <summary>
	/// Fired by EventExecute as the very last step, only after any requested data has loaded
	/// successfully.
	/// </summary>
	public List<EventDelegate> onEvent = new List<EventDelegate>();

	public UIManager sceneUI;
	public bool isFoldout;
	public bool isGlobalMenu;
	public bool isHeaderFooter;
	public bool isHeaderFooterInfo;
	public bool isMasterData;
	public bool isJson;
	public bool isUserinfoBase;
	public bool isUserEquipCharacter;
	public bool isUserParty;
	public bool isUserPartyMember;
	public bool isUserExpMaster;
	public bool isUserFriend;
	public bool isUserPassiveSkill;
	public bool isCharacterMaster;
	public bool isSkillMaster;
	public bool isFinishBlowMaster;
	public bool isAnimationSetMaster;
	public bool isTelopMaster;
	public bool isQuestWorldMaster;
	public bool isQuestAreaMaster;
	public bool isQuestStageMaster;
	public bool isQuestUser;
	public bool isQuestGuest;
	public bool isQuestStart;
	public bool isQuestClear;
	public bool isEvolutionMaster;
	public bool isPassiveskillMaster;
	public bool isSongMaster;

	public bool isMediaRevisionMaster;

	public bool isTransfer;
	public bool isGameStandardMaster;
	public bool isEventCollectionMaster;
	public bool isEventMaster;
	public int eventId; // isEventCollectionMaster, isEventMaster で取得するイベントID
	public bool isBannersMaster;
	public bool isGachaMaster;
	public bool isGachaBonusSheetMaster;
	public bool isGachaResult;
	public bool isCameraStatusBar;

	
	
	/// <summary>
	/// Makes LoadMasterData run exactly once, on the first Update, which comes after this object's
	/// Start has set up UI and defaults.
	/// </summary>
	bool isInit;
	
	void Awake() {
		//Init
		isInit = false;
		// Checked in Awake, so the flag must already be set in the inspector; if no object named
		// SharedBase exists, the step is silently skipped.
		if (isCameraStatusBar) {
			GameObject sharedBase = GameObject.Find("SharedBase");
			if (sharedBase != null) {
				sharedBase.AddComponent<CameraViewPortStatusBar>();
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		// Fills in an empty view model only when none exists, so a GameStandardMaster that is
		// already loaded is kept.
		if (Singleton<SystemManager>.Instance.masterData.GameStandardMaster == null) {
			Singleton<SystemManager>.Instance.masterData.GameStandardMaster = new GameStandardMaster3ViewModel ();
		}

		// Only ever turns UseJson on; leaving isJson off keeps whatever value the user setting
		// already had.
		if(isJson) Singleton<SystemManager>.Instance.UserSetting.UseJson = true; 
		if (sceneUI != null) {
			sceneUI.Init("DebugScene", 1);
		}

		Singleton<SoundController> .Instance.LoadHeader (Singleton<SystemManager>.Instance.ProjSettings.GetSoundAuthKey ());
	}
	
	// Update is called once per frame
	void Update () {
		if (!isInit) {
			isInit = true;
			LoadMasterData();
		}
	}
	
	//マスターデータの呼び出し
	void LoadMasterData() {
		if (isMasterData) {
			var actionListenerList = new List<ActionListener>();
			// Replaced with a fresh view model whenever isMasterData is on, whichever toggles are
			// chosen.
			Singleton<SystemManager>.Instance.selectStage = new UserQuestStageViewModel ();
			if (isUserinfoBase) actionListenerList.Add(new UserinfoConnection().GetActionListenerUserBaseData());
			if (isUserEquipCharacter) actionListenerList.Add(new UserinfoConnection().GetActionListenerUserEquipCharacterData());
			if (isUserParty) actionListenerList.Add(new UserinfoConnection().GetActionListenerUserPartyData());
			if (isUserPartyMember) actionListenerList.Add(new UserinfoConnection().GetActionListenerUserPartyMemberData());
			if (isUserPassiveSkill) actionListenerList.Add(new UserinfoConnection().GetActionListenerUserPassiveSkillData());
			if (isCharacterMaster) actionListenerList.Add(new MasterConnection().GetActionListenerCharacterMaster());
			if (isSkillMaster) actionListenerList.Add(new MasterConnection().GetActionListenerSkillMaster());
			if (isFinishBlowMaster) actionListenerList.Add(new MasterConnection().GetActionListenerFinishBlowMaster());
			if (isAnimationSetMaster) actionListenerList.Add(new MasterConnection().GetActionListenerAnimationSetMaster());
			if (isTelopMaster) actionListenerList.Add(new MasterConnection().GetActionListenerTelopMaster());
			if (isQuestWorldMaster) actionListenerList.Add(new MasterConnection().GetActionListenerQuestWorldMaster());
			if (isQuestAreaMaster) actionListenerList.Add(new MasterConnection().GetActionListenerQuestAreaMaster());
			if (isQuestStageMaster) actionListenerList.Add(new MasterConnection().GetActionListenerQuestStageMaster());
			if (isQuestUser) actionListenerList.Add(new QuestConnection().GetActionListenerGetQuest());
			if (isQuestGuest) actionListenerList.Add(new QuestConnection().GetActionListenerGetGuestUsers());
			if(isQuestStart) {
				// These SystemManager values are set before the request is built; the same guest
				// id is also passed in the request arguments.
				Singleton<SystemManager>.Instance.selectButtleGuestId = 624464018;
				Singleton<SystemManager>.Instance.party_id = 1;
				actionListenerList.Add(new QuestConnection().GetActionListenerQuestStart(
					10101,
					1,
					624464018,
					1543));
			}
			if (isQuestClear) {
				Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel = new UserQuestKpiViewModel ();
				// Reuses a JsonReader already on this GameObject, or adds one, then loads the KPI
				// data from the JsonDatas/Quest/UserQuestKpi file before the clear request is
				// queued.
				JsonReader questKpiJr = GetComponent<JsonReader>();
				if (questKpiJr == null) {
					questKpiJr = this.gameObject.AddComponent<JsonReader>();
				}
				Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel = questKpiJr.GetJsonFromFile<UserQuestKpiViewModel>("JsonDatas/Quest/UserQuestKpi");
				actionListenerList.Add(new QuestConnection().GetActionListenerClear(
					10101));
			}
			if (isUserFriend) actionListenerList.Add(new FriendConnection().GetActionListenerGetUserFriends());
			if (isEvolutionMaster) actionListenerList.Add(new MasterConnection().GetActionListenerEvolutionMaster());
			if (isPassiveskillMaster) actionListenerList.Add(new MasterConnection().GetActionListenerPassiveSkillMaster());
			if (isSongMaster) actionListenerList.Add(new MasterConnection().GetActionListenerSongMaster());
			if (isMediaRevisionMaster) actionListenerList.Add(new BundleConnection().GetActionListenerCriwareRevisionByNeedSection(1, ZenrilinCode.SoundDlSection.Initialize));
			if (isTransfer) actionListenerList.Add (new InitialConnection ().TransferGetInfoActionListener ());
			if (isGameStandardMaster) actionListenerList.Add(new MasterConnection().GetActionListenerGameStandardMaster());
			if (isEventCollectionMaster) actionListenerList.Add(new EventCollectionConnection().GetActionListenerGetEventCollection(eventId));
			if (isEventMaster) actionListenerList.Add(new EventConnection().GetActionListenerGetEvent(eventId));
			if (isBannersMaster) actionListenerList.Add(new BannerConnection().GetActionListenerGetBanner());
			if (isGachaMaster) actionListenerList.Add(new MasterConnection().GetActionListenerGachaMaster());
			if (isGachaBonusSheetMaster) actionListenerList.Add(new GachaConnection().GetActionGetGachaSheet(1, 1));
			if (isGachaResult) actionListenerList.Add(new GachaConnection().GetActionListenerExecute(1, 1, 1));
			//デバック用追加日付計算
			Singleton<SystemManager>.Instance.masterData.DayChangeExpireDate = Singleton<SystemManager>.Instance.Now.AddDays(1);
			
			// With no toggles chosen, the server round trip is skipped and the scene goes straight
			// to StartEvent.
			if (actionListenerList.Count > 0) ExceuteActionLisner(actionListenerList);
			else {
				//イベント呼出へ
				StartEvent();
			}
		} else {
			//イベント呼出へ
			StartEvent();
		}
	}
	
	//アクションリスナー
	void ExceuteActionLisner(List<ActionListener> actionListenerList) {
		
		// The connection list is initialised before these listeners are added, and ExecuteThread
		// is started only after both callbacks are registered.
		Singleton<ServerDataController>.Instance.InitConnectionList();
		Singleton<ServerDataController>.Instance.AddActionListeners(actionListenerList.ToArray(),
		                                                            () => {
			//イベント呼出へ
			StartEvent();
		},() => {
			// On failure only this error is logged; StartEvent never runs, so onEvent does not
			// fire.
			Debug.LogError("MasterData Load Error");
		});
		
		//スレッド処理
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
	}
	
	//イベントを呼び出して開始
	void StartEvent() {
		// Either path ends in EventExecute; the global menu path first waits for its scene.
		if (isGlobalMenu) {
			StartCoroutine(GlobalMenuSceneWait());

		}else{
			EventExecute ();
		}
	}
	IEnumerator GlobalMenuSceneWait() {
		var gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		
		// When the controller is absent, the scene is loaded and polled once per frame until its
		// controller exists and reports isActive; there is no timeout. A controller found at once
		// is used without the isActive check.
		if (gm == null) {
			Singleton<SceneManager>.Instance.AddAsynchronusScene("GlobalMenuScene");
			while (true) {
				gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
				if (gm != null && gm.isActive) break;
				
				yield return 0;
			}
		}
		
		// The header and footer are set only when isHeaderFooter is on; isHeaderFooterInfo then
		// picks the true or false footer argument.
		if (isHeaderFooter) {
			gm.SetHeader();
			//Not FooterInfo
			if(!isHeaderFooterInfo) gm.SetFooter (false);
			//所持キャラ一括送信しない
			else gm.SetFooter (true);
		}
		
		
		EventExecute ();
	}

	void EventExecute(){
		// Hides the first LoadingController found, if any, before the events run.
		LoadingController loadingCon = FindObjectOfType<LoadingController>();
		if (loadingCon != null) loadingCon.gameObject.SetActive(false);

		//UIウィンドウを全部消す
		if( Singleton<SystemManager>.Instance.sharedUI!=null )
			Singleton<SystemManager>.Instance.sharedUI.Clear( UIManager.OverWriteType.Consistency );

		// Runs every delegate in onEvent after the loading screen and shared UI windows are gone.
		EventDelegate.Execute(onEvent);
	}
}
