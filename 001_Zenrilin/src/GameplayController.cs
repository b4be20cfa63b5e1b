/*
 * Runs one battle scene from loading to result. Start collects the asset bundles needed by the
 * party, guest, enemies, event items and wave backgrounds, then preloads them. Init starts
 * SmartInit either directly or after a server stamina-consumption request. SmartInit sets up data,
 * skills, deck, backgrounds and sound in a fixed order, then enters the Wave state; EndWave moves
 * on to Turn. Win, Loose and Retire play their end sequences and then change scene or open the
 * continue panels, which mostly freeze Time.timeScale. Milk, drops and xp accumulate over the
 * session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Master;

public class GameplayController : Singleton<GameplayController> {

	/// <summary>
	/// Awake registers entry callbacks for Wave and Turn only.
	/// </summary>
	public enum GameplayStates {
		Wave,
		Turn,
		Win,
		Retire
	}

	public float timeBetweenDie = 0.2f;

	/// <summary>
	/// Created in Awake, so the state callbacks exist before SmartInit calls ChangeState.
	/// </summary>
	private GameplayStateMachine<GameplayStates> _stateMachine;
	public GameplayStateMachine<GameplayStates> stateMachine {
		get {
			return _stateMachine;
		}
	}

	private bool _pauseState;
	public bool pauseState {
		get {
			return _pauseState;
		}
	}

	/// <summary>
	/// Only grows through AddMilk, and each change is pushed to HeaderUI.
	/// </summary>
	private int _milk;
	public int milk {
		get {
			return _milk;
		}
	}

	/// <summary>
	/// Gets one entry per AddDrop call; the header shows its count, not the rarities.
	/// </summary>
	private List<CharacterDrop> _drop;
	public List<CharacterDrop> drop {
		get {
			return _drop;
		}
	}

	private long _xp;
	public long xp {
		get {
			return _xp;
		}
	}
	/// <summary>
	/// When set, Init skips the server request and starts SmartInit one second later through
	/// DebugInit.
	/// </summary>
	public bool debug;

	public GameObject pauseButton;
	private GameSceneController _gameSceneController;
	/// <summary>
	/// Looked up from SceneManager on first access and cached; if the lookup returns null it is
	/// tried again on the next access.
	/// </summary>
	public GameSceneController gameSceneController {
		get {
			if (_gameSceneController == null) {
				_gameSceneController = Singleton<SceneManager>.Instance.GetSceneController<GameSceneController>();
			}
			return _gameSceneController;
		}
	}

	public FloatingTextManager floatingTextManagerDamage;
	public FloatingTextManager floatingTextManagerEventPoint;
	public FloatingTextManager floatingTextManagerEnemyHeal;
	public UIPanelManager gamePanel;
	/// <summary>
	/// Shown while bundles preload and deactivated at the start of Init.
	/// </summary>
	[SerializeField]
	private GameObject PreLoadTexture;

	void Awake() {
		_stateMachine = new GameplayStateMachine<GameplayStates>();
		_stateMachine.AddState(GameplayStates.Wave, OnStartWave);
		_stateMachine.AddState(GameplayStates.Turn, OnStartTurn);
		
		_drop = new List<CharacterDrop>();
	}

	void Start() {
		// Unity ignores targetFrameRate while vSyncCount is nonzero, so vsync is turned off first
		// to make the 60 fps cap take effect.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		// Names are appended per category with no duplicate check, except for event item bundles
		// below.
		List<string> bundles = new List<string>();
		CharacterMasterViewModel[] characters = MasterDataSelecter.GetCharacterMasterDistinctByParty(Singleton<SystemManager>.Instance.party_id);
		bundles.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterIcon, characters));
		bundles.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterFull, characters));
		bundles.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterBattle, characters));
		// The guest character is wrapped in a one-element array so the same distinct-master lookup
		// can be reused.
		CharacterMasterViewModel[] charactersGuest = MasterDataSelecter.GetCharacterMasterDistinct(new UserEquipCharacterViewModel[] { MasterDataSelecter.GetGuestUserEquipCharacter() });
		bundles.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterIcon, charactersGuest));
		bundles.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterFull, charactersGuest));
		bundles.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterBattle, charactersGuest));
		EnemyCharacterMasterViewModel[] charactersEnemy = MasterDataSelecter.GetEnemyCharacterMasterDistinct();
		bundles.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterBattle, charactersEnemy));

		// One array of monster positions per wave; every monster in every wave is scanned for an
		// event item bundle.
		MonsterPositionViewModel[][] arrayMonster = Singleton<SystemManager>.Instance.masterData.QuestStart.WaveInfo.Select(x => x.MonsterPosition).ToArray();
		foreach (MonsterPositionViewModel[] arrayMonsterChild in arrayMonster) {
			foreach (var monster in arrayMonsterChild) {
				// Empty names are skipped, and a name already in the list is added only once.
				if (!string.IsNullOrEmpty(monster.EventItemBundleName) && !bundles.Any(x => x == monster.EventItemBundleName)) {
					bundles.Add(monster.EventItemBundleName);
				}
			}
		}

        //背景
        {
            // Each background slot is deduplicated by id before building names, so waves sharing a
            // background load it once per slot.
            int[] bgs1 = Singleton<SystemManager>.Instance.masterData.QuestStart.WaveInfo.Select(x => x.StageBgId1).Distinct().ToArray();
            bundles.AddRange(bgs1.Select(battleBg1 => AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.BattleBg1, battleBg1.ToString())));
            int[] bgs2 = Singleton<SystemManager>.Instance.masterData.QuestStart.WaveInfo.Select(x => x.StageBgId2).Distinct().ToArray();
            bundles.AddRange(bgs2.Select(battleBg2 => AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.BattleBg2, battleBg2.ToString())));
            int[] bgs3 = Singleton<SystemManager>.Instance.masterData.QuestStart.WaveInfo.Select(x => x.StageBgId3).Distinct().ToArray(); 
            bundles.AddRange(bgs3.Select(battleBg3 => AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.BattleBg3, battleBg3.ToString())));


        }



		// Init runs only as the completion callback of the preload, so nothing below starts before
		// the bundles are ready.
		Singleton<SystemManager>.Instance.AssetBundlePreLoad(bundles.ToArray(), Init);
	}

	/// <summary>
	/// Chooses how the battle is started once assets are loaded; every path ends in the SmartInit
	/// coroutine.
	/// </summary>
	void Init() {
		PreLoadTexture.SetActive(false);
		if (debug) {
			Singleton<LoadingController>.Instance.ForceLoadingOn(0);
			Invoke("DebugInit", 1);
		} else {
			// A StageId of -999999 skips the stamina-consumption request and starts SmartInit
			// directly.
			if (Singleton<SystemManager>.Instance.selectStage.StageId == -999999) {
				Singleton<LoadingController>.Instance.ForceLoadingOn(0);
				StartCoroutine("SmartInit");
			} else {
				Singleton<ServerDataController>.Instance.InitConnectionList();
				// The listener must be queued before ExecuteThread runs; SmartInit starts only
				// from its success callback.
				Singleton<ServerDataController>.Instance.AddActionListener(new QuestConnection().GetActionListenerQuestStaminaConsumption(Singleton<SystemManager>.Instance.selectStage.StageId, Singleton<SystemManager>.Instance.masterData.QuestStart.QuestStartId), () => {
					Singleton<LoadingController>.Instance.ForceLoadingOn(0);
					StartCoroutine("SmartInit");
				});
				StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
			}
		}

	}

	/// <summary>
	/// Invoked by name from Init after a one-second delay in debug mode.
	/// </summary>
	void DebugInit() {
		StartCoroutine("SmartInit");
	}

	/// <summary>
	/// Setup steps run in this order, and each is separated by an end-of-frame wait. The background
	/// coroutine is awaited until it finishes before sound is set up.
	/// </summary>
	IEnumerator SmartInit() {
		Singleton<BattleSystemManager>.Instance.FetchData();
		yield return new WaitForEndOfFrame();
		Singleton<PassiveSkillManager>.Instance.SetPassiveSkill();
		yield return new WaitForEndOfFrame();
		DeckGroupManager.Instance.Init();
		yield return new WaitForEndOfFrame();
		DeckGroupManager.Instance.HpInit();
		yield return StartCoroutine(Singleton<BackgroundManager>.Instance.Init());
		yield return new WaitForEndOfFrame();
		InitBgm();

		// Time scale is reset to 1 before the first wave so scaled timers and animations run.
		Time.timeScale = 1;
		_stateMachine.ChangeState(GameplayStates.Wave);
		// Loading is cleared only after the Wave state has been entered.
		Singleton<LoadingController>.Instance.ForceLoadingOff();
	}

	/// <summary>
	/// Prepares battle voices and sound effects for the equipped characters, enemies, effect sets,
	/// finish blows and skills. First() throws if a character has no matching master, finish-blow
	/// or skill row.
	/// </summary>
	void InitBgm() {
		UserEquipCharacterViewModel[] characters = Singleton<SystemManager>.Instance.masterData.GetQuestEquipCharacters(Singleton<SystemManager>.Instance.selectButtleGuestId);
		Singleton<SoundController>.Instance.Voice.Initialize();
		Singleton<SoundController>.Instance.Voice.SetBattleSceneVoice(characters.Select(x => x.CharacterId).ToArray(), Singleton<SystemManager>.Instance.masterData.CharacterMaster);
		Singleton<SoundController>.Instance.Voice.SetBattleSceneVoice(Singleton<SystemManager>.Instance.masterData.QuestStart.EnemyCharacterMasterViewModels);
		Singleton<SoundController>.Instance.Effect.Initialize();
		Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.System);
		Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.Battle);
		foreach (var item in Singleton<SystemManager>.Instance.masterData.QuestStart.EffectSetMasterViewModels) {
			Singleton<SoundController>.Instance.Effect.Load(item.SeStart);
			Singleton<SoundController>.Instance.Effect.Load(item.SeMiddle);
			Singleton<SoundController>.Instance.Effect.Load(item.SeDmg);
		}

		foreach (var item in characters) {
			// Each equipped character's master row gives the ids of its finish blow and skill,
			// whose four sound effects are loaded.
			var characterMaster = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == item.CharacterId);
			var finishBlowMaster = Singleton<SystemManager>.Instance.masterData.CharacterFinishBlowMaster.First(x => x.FinishBlowId == characterMaster.FinishBlowId);
			Singleton<SoundController>.Instance.Effect.Load(finishBlowMaster.Se1);
			Singleton<SoundController>.Instance.Effect.Load(finishBlowMaster.Se2);
			Singleton<SoundController>.Instance.Effect.Load(finishBlowMaster.Se3);
			Singleton<SoundController>.Instance.Effect.Load(finishBlowMaster.Se4);

			var skillMaster = Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster.First(x => x.SkillId == characterMaster.SkillId);
			Singleton<SoundController>.Instance.Effect.Load(skillMaster.Se1);
			Singleton<SoundController>.Instance.Effect.Load(skillMaster.Se2);
			Singleton<SoundController>.Instance.Effect.Load(skillMaster.Se3);
			Singleton<SoundController>.Instance.Effect.Load(skillMaster.Se4);
		}

		foreach (var item in Singleton<SystemManager>.Instance.masterData.QuestStart.EnemySkillMasterViewModels) {
			Singleton<SoundController>.Instance.Effect.Load(item.Se1);
			Singleton<SoundController>.Instance.Effect.Load(item.Se2);
			Singleton<SoundController>.Instance.Effect.Load(item.Se3);
			Singleton<SoundController>.Instance.Effect.Load(item.Se4);
		}

		foreach (var item in Singleton<SystemManager>.Instance.masterData.QuestStart.EffectSetMasterViewModels) {
			Singleton<SoundController>.Instance.Effect.Load(item.SeStart);
			Singleton<SoundController>.Instance.Effect.Load(item.SeMiddle);
			Singleton<SoundController>.Instance.Effect.Load(item.SeDmg);
		}
	}

	/// <summary>
	/// Entry callback of the Wave state.
	/// </summary>
	void OnStartWave() {
		Singleton<WaveController>.Instance.StartWaveMotion();
	}

	/// <summary>
	/// Moves the state machine from Wave to Turn, which runs OnStartTurn.
	/// </summary>
	public void EndWave() {
		_stateMachine.ChangeState(GameplayStates.Turn);
	}

	/// <summary>
	/// Refreshes group turn counters. If OnEnemiesFirstAttack returns true the enemies act first,
	/// otherwise the player turn starts.
	/// </summary>
	void OnStartTurn() {
		DeckGroupManager.Instance.RefreshGroupTurnCounter();
		if (!Singleton<TurnManager>.Instance.OnEnemiesFirstAttack()) {
			Singleton<TurnManager>.Instance.PlayerTurnStart();
		}
	}

	/// <summary>
	/// Auto battle is turned off before pausing. Setting timeScale to 0 stops all scaled time until
	/// UnPause or another handler restores it.
	/// </summary>
	public void Pause() {
		if (Singleton<ActionButton>.Instance.autobattle) {
			Singleton<AutoBattleButton>.Instance.DeactiveAutoBattle();
		}
		Singleton<SongSkillController>.Instance.effectElementTypeSong.Hide();
		Time.timeScale = 0;
		_pauseState = true;
		gameSceneController.sceneUI.Push<PausePanelManagerUI>(1);
	}

	/// <summary>
	/// Restores time and the wheel UI; the pause panel itself is not popped here.
	/// </summary>
	public void UnPause() {
		Time.timeScale = 1;
		_pauseState = false;
		Singleton<WheelElementsUI>.Instance.Show();
	}

	/// <summary>
	/// Time scale is forced back to 1 because WinAnim waits with WaitForSeconds, which uses scaled
	/// time and would not advance at 0.
	/// </summary>
	public void Win() {
		Time.timeScale = 1;
		Singleton<HeaderUI>.Instance.DeactivatePauseButton();
		Singleton<SongSkillController>.Instance.FadeOut();
		StartCoroutine("WinAnim");
	}

	/// <summary>
	/// Plays the victory effects, voice and music. After the win panel's animation length it leaves
	/// for StoryScene or ResultScene.
	/// </summary>
	IEnumerator WinAnim() {
		Singleton<PlayerTurnController>.Instance.ChangePlayerState(PlayerStates.Transition);
		DeckGroupManager.Instance.GroupWin();
		foreach (var en in DeckGroupManager.Instance.entities) {
			Singleton<EffectPoolManager>.Instance.AddAndSpawn(EffectPoolManager.effWin, en.transform.position, Quaternion.identity);
		}

		int hp = DeckGroupManager.Instance.GetHP();
		int maxHp = DeckGroupManager.Instance.GetMaxHP();
		// The cast avoids integer division, so 300 of 1200 hp gives 0.25 rather than 0.
		float hpValue = (float)hp / maxHp;

		Singleton<SoundController>.Instance.SetGameVariable(SoundConst.GameVariable.BattleResult_WinRate, hpValue);
		Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Battle_Result_Win, DeckGroupManager.Instance.formationController.GetFormationLeader().entityData.character_id);
		Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.BattleWin, true, 0.5f, 0, 0);
		yield return new WaitForSeconds(1.0f);
		WinPanelManagerUI winPanelManagerUI = gameSceneController.sceneUI.Push<WinPanelManagerUI>(1);
		yield return new WaitForSeconds(winPanelManagerUI.lenghtAnimation);
		// A TutorialStatus below 999 sends the player to StoryScene instead of ResultScene.
		if (Singleton<SystemManager>.Instance.masterData.UserBase.TutorialStatus < 999) {
			Singleton<SceneManager>.Instance.ChangeScene("StoryScene", true, true);
		} else {
			Singleton<SceneManager>.Instance.ChangeScene("ResultScene", true, true);
		}
	}

	/// <summary>
	/// Auto battle is switched off before the defeat sequence so it does not keep issuing actions.
	/// </summary>
	public void Loose() {
		if (Singleton<ActionButton>.Instance.autobattle) {
			Singleton<AutoBattleButton>.Instance.DeactiveAutoBattle();
		}
		Singleton<SongSkillController>.Instance.FadeOut();
		StartCoroutine("LooseAnim");
	}

	/// <summary>
	/// Plays the defeat voice, music and group animation, then shows the lose panel. Afterwards it
	/// goes to StoryScene during the tutorial and otherwise opens the continue panel with the
	/// current continue count.
	/// </summary>
	IEnumerator LooseAnim() {
		Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Battle_Result_Lose, DeckGroupManager.Instance.formationController.GetFormationLeader().entityData.character_id);
		Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.BattleLose, true, 0.0f, 0, 0);
		Singleton<PlayerTurnController>.Instance.ChangePlayerState(PlayerStates.Transition);
		DeckGroupManager.Instance.GroupLose();
		yield return new WaitForSeconds(1.0f);
		LoosePanelManagerUI loosePanelManagerUI = gameSceneController.sceneUI.Push<LoosePanelManagerUI>(1);
		yield return new WaitForSeconds(loosePanelManagerUI.lenghtAnimation);

		Debug.Log("BattleSystemManager.Instance.continue_count=" + Singleton<BattleSystemManager>.Instance.continue_count);
		if (Singleton<SystemManager>.Instance.masterData.UserBase.TutorialStatus < 999) {
			Singleton<SceneManager>.Instance.ChangeScene("StoryScene", true, true);
		} else {
			ShowContinue(Singleton<BattleSystemManager>.Instance.continue_count);
		}
	}

	/// <summary>
	/// Queues a stamina-heal request with argument 2 and a user-data refresh, then runs them. On
	/// success it hides the continue panel and starts ContinueAnimation; on failure it shows a
	/// simple dialog whose OK button pops it and clears loading.
	/// </summary>
	public void Continue() {
		Singleton<LoadingController>.Instance.ForceLoadingOn(0);
		Singleton<ServerDataController>.Instance.InitConnectionList();
		ShopConnection s = new ShopConnection();
		Singleton<ServerDataController>.Instance.AddActionListener(s.GetActionListenerHealStamina(2));
		UserinfoConnection userinfoConnection = new UserinfoConnection();
		Singleton<ServerDataController>.Instance.AddActionListener(userinfoConnection.GetActionListenerUserBaseData(), () => {
			Singleton<GameplayController>.Instance.HideContinue();
			StartCoroutine("ContinueAnimation");
			Singleton<LoadingController>.Instance.ForceLoadingOff();
		}, () => {
			SimplePanelManager simple = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 210, 1);
			simple.Init("通信失敗しました", "OK", () => {
				simple.sceneUI.Pop(2);
				Singleton<LoadingController>.Instance.ForceLoadingOff();
			});
		});
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
	}

	/// <summary>
	/// HideContinue sets timeScale to 0 just before this starts. The coroutine runs synchronously
	/// up to its first yield, so timeScale is 1 again before the waits and they advance.
	/// </summary>
	public IEnumerator ContinueAnimation() {
		Singleton<WaveController>.Instance.WaveBGMChange();
		Time.timeScale = 1;
		gameSceneController.sceneUI.Remove<LoosePanelManagerUI>(2);
		yield return new WaitForSeconds(1.0f);
		// The group is fully healed before its continue animation plays.
		DeckGroupManager.Instance.FullRecovery();
		DeckGroupManager.Instance.GroupContinue();
		yield return new WaitForSeconds(1.1f);
		// Five continue effects are added to the pool before one is spawned at each deck entity.
		Singleton<EffectPoolManager>.Instance.AddEffectToPoolManager(EffectPoolManager.effContinue, 5);
		foreach (var en in DeckGroupManager.Instance.entities) {
			Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effContinue, en.transform.position);
		}
		yield return new WaitForSeconds(0.5f);
		Singleton<SongSkillController>.Instance.FadeIn();
		// TurnOver resumes the turn flow, and the group returns to idle.
		Singleton<TurnManager>.Instance.TurnOver();
		DeckGroupManager.Instance.GroupIdle();
	}

	/// <summary>
	/// UnPause restores timeScale to 1 so the WaitForSeconds calls in RetireAnim advance after a
	/// pause.
	/// </summary>
	public void Retire() {
		Singleton<HeaderUI>.Instance.DeactivatePauseButton();
		UnPause();
		Singleton<SongSkillController>.Instance.FadeOut();
		StartCoroutine("RetireAnim");
	}

	/// <summary>
	/// Removes any lose panel, plays the group's defeat animation and shows the retire panel. The
	/// continue tips open after the panel's animation.
	/// </summary>
	IEnumerator RetireAnim() {
		gameSceneController.sceneUI.Remove<LoosePanelManagerUI>(2);
		Singleton<PlayerTurnController>.Instance.ChangePlayerState(PlayerStates.Transition);
		DeckGroupManager.Instance.GroupLose();
		yield return new WaitForSeconds(1.0f);
		RetirePanelManagerUI retirePanelManagerUI = gameSceneController.sceneUI.Push<RetirePanelManagerUI>(1);
		yield return new WaitForSeconds(retirePanelManagerUI.lenghtAnimation);
		Singleton<GameplayController>.Instance.ShowContinueTips();
	}

	/// <summary>
	/// num defaults to -1 when no continue count is given.
	/// </summary>
	public void ShowContinue(int num = -1) {
		ContinuePanelManagerUI a = gameSceneController.sceneUI.Push<ContinuePanelManagerUI>(1);
		a.Init(num);
	}

	public void HideContinue() {
		Time.timeScale = 0;
		gameSceneController.sceneUI.Pop<ContinuePanelManagerUI>(2);
		Singleton<WaveController>.Instance.WaveBGMChange();
	}

	public void SuccessContinue() {
		StartCoroutine("ContinueSuccessAnim");
	}

	IEnumerator ContinueSuccessAnim() {
		yield return null;
	}

	public void ShowContinueConfirm() {
		Time.timeScale = 0;
		gameSceneController.sceneUI.Push<ContinueConfirmPanelManagerUI>(1);
	}

	public void HideContinueConfirm() {
		Time.timeScale = 0;
		gameSceneController.sceneUI.Pop<ContinueConfirmPanelManagerUI>(2);
	}

	/// <summary>
	/// Opened at the end of RetireAnim; time is frozen while the tips show, and HideContinueTips
	/// sets the scale back to 1.
	/// </summary>
	public void ShowContinueTips() {
		Time.timeScale = 0;
		gameSceneController.sceneUI.Push<ContinueTipsPanelManagerUI>(1).Init();
	}

	public void HideContinueTips() {
		Time.timeScale = 1;
		gameSceneController.sceneUI.Pop<ContinueTipsPanelManagerUI>(2);
	}

	public void ShowContinueShopConfirm() {
		Time.timeScale = 0;
		gameSceneController.sceneUI.Push<ContinueShopConfirmPanelManagerUI>(1);
	}

	public void HideContinueShopConfirm() {
		Time.timeScale = 0;
		gameSceneController.sceneUI.Pop<ContinueShopConfirmPanelManagerUI>(2);
	}

	/// <summary>
	/// Each call appends a new drop and refreshes the header with the total count.
	/// </summary>
	public void AddDrop(int rarity) {
		_drop.Add(new CharacterDrop(rarity));
		Singleton<HeaderUI>.Instance.RefreshDrop(_drop.Count);
	}

	public void AddMilk(int points) {
		_milk += points;
		Singleton<HeaderUI>.Instance.RefreshMilk(_milk);
	}

	/// <summary>
	/// Unlike milk and drops, xp is only accumulated and not shown in the header.
	/// </summary>
	public void AddXp(long xpPoints) {
		_xp += xpPoints;
	}

	/// <summary>
	/// The collider gates taps on the button, and the sprite tint shows the state: white when
	/// enabled, gray in DeactivatePauseButton.
	/// </summary>
	public void ActivatePauseButton() {
		pauseButton.collider.enabled = true;
		pauseButton.GetComponentInChildren<UISprite>().color = Color.white;
	}

	public void DeactivatePauseButton() {
		pauseButton.collider.enabled = false;
		pauseButton.GetComponentInChildren<UISprite>().color = Color.gray;
	}
}
