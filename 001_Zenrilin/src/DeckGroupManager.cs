/*
 * Keeps the player party's shared HP pool, its targeting of enemies and its leader rotation, on
 * top of the base group behaviour. Damage and heals change one HP total summed from the members.
 * The died flag set at zero blocks later damage until a heal clears it. Targeting is either manual
 * (the first living enemy in list order) or automatic: the easiest kill for the attacking member,
 * re-picked whenever an enemy dies. A leader change moves the formation, then plays a cut-in 0.5 s
 * later and returns the player to Wait about 2 s after that.
 */
using System.Collections.Generic;
using System.Linq; //LINQ使うため
using DG.Tweening;
using UnityEngine;

public class DeckGroupManager : GroupController {
	/// <summary>
	/// Cached on first access to Instance by searching the scene; stays null, with an error logged,
	/// if no DeckGroupManager exists.
	/// </summary>
	private static DeckGroupManager _instance;

	public TargetFeedBack targetFeedback;
	public HPGauge deckHpGauge;
	public PlayerButton[] playerButtons;
	public LeaderBubble leaderBubble;
	public Transform positionForFinishBlow;
	public FloatingTextManager healFloatingTextManager;

	/// <summary>
	/// When true, targets come from SetAutomaticNewTarget instead of the first living enemy.
	/// </summary>
	private bool _autoTarget	= false;
	private int _maxHp;
	private int _currentHp;
	/// <summary>
	/// Set when HP reaches 0; Damage ignores every hit while it is set, and only the heal methods
	/// clear it.
	/// </summary>
	private bool died;

	/// <summary>
	/// Count of fever points shown on feverButton.
	/// </summary>
	private int _feverPoint;
	public FeverButton feverButton;

	public static DeckGroupManager Instance {
		get {
			if (_instance == null) {
				_instance = (DeckGroupManager) FindObjectOfType(typeof(DeckGroupManager));
				if (_instance == null) {
					Debug.LogError(typeof(DeckGroupManager) + "is nothing");
				}
			}
			return _instance;
		}
	}

	//セッター ゲッター
	public bool autoTarget {
		get {
			return _autoTarget;
		}
		// Writing the flag also stores it in SystemManager, so the choice carries into the next
		// battle, and switches the marker's look.
		set {
			_autoTarget			= value;
			Singleton<SystemManager>.Instance.BattleAutoTarget = _autoTarget;
			targetFeedback.SetTargetType(_autoTarget);
		}
	}

	protected override void Awake() {
		base.Awake();
		autoTarget	= Singleton<SystemManager>.Instance.BattleAutoTarget; //最初のターゲットはAutomaticにするか
		// Every enemy death re-runs SetDefaultTarget, so the deck never keeps aiming at a dead
		// enemy.
		EnemiesGroupManager.Instance.OnEnemyDie += HandleOnEnemyDie;
	}

	public override void Init() {
		EntityData[] testData = Singleton<BattleSystemManager>.Instance.CharacterDatas;
		_groupEntityData = testData;

		base.Init();
		died	= false;
		// Must run after base.Init so that _entities is filled; the leader arrow below also needs
		// the formation built.
		PlayerButonSetting();
		((PlayerEntity)_formationController.GetFormationLeader()).playerButton.ArrowLeaderVisibility(true); // 最初のLeaderのタップ
	}

	private void PlayerButonSetting() {
		
		// Pairs entity i with button i, so there must be at least as many buttons as party
		// members.
		for( int i = 0; i < _entities.Count; i++ ){
			((PlayerEntity)_entities[i]).SetPlayerButton ( playerButtons[i] );
		}
	}

	public void HpInit() {
		//参加してるキャラ一人一人のHPのゲージを足し合わせる
		foreach (EntityBase entity in _entities) {
			// The pool is the sum of the members' hp; for example, members with 300, 250 and 450
			// give 1000.
			_maxHp	+= entity.hp;
		}
		_currentHp	= _maxHp;
		deckHpGauge.HardRefresh(_maxHp, _currentHp);
	}

	public int GetHP() {
		return _currentHp;
	}

	public int GetMaxHP() {
		return _maxHp;
	}


	//ダメージを受ける
	public void Damage(int dammage) {
		//リザルト表示の連打対応
		if (died) return;
		
		_currentHp	-= dammage;
		// Clamped so the gauge never gets a negative value: 300 HP hit for 500 gives 0, not -200,
		// and Die is then called.
		_currentHp	= Mathf.Max(0, _currentHp);
		Debug.Log("_currentHp=" + _currentHp);
		deckHpGauge.RefreshRealTimeHpGauge(_maxHp, _currentHp, dammage);
		if (_currentHp <= 0) Die();
	}

	public void AddHp(int recovery) {
		_currentHp	+= recovery;
		// Heals never exceed the pool size; at 900 of 1000, a 300 heal ends at 1000.
		if (_currentHp > _maxHp) _currentHp	= _maxHp;
		deckHpGauge.RefreshHeal(_maxHp, _currentHp, recovery);
	}

	public void DropHeartHeal() {
		//回復
		int heartHealSum = 0;
		foreach (EntityBase entity in _entities) {
			// The heal is the sum of each member's entityData.heal, not a share of max HP.
			heartHealSum	+= entity.entityData.heal;
		}
		AddHp(heartHealSum);
		healFloatingTextManager.SpawnFloatingText(("+" + heartHealSum).ToString(), healFloatingTextManager.transform.position);
		// Clears died so that a party revived from 0 HP takes damage again.
		died	= false;
	}

	public void FullRecovery() {
		_currentHp	= _maxHp;
		// The gauge gets _maxHp as the healed amount whatever HP was before.
		deckHpGauge.RefreshHeal(_maxHp, _currentHp, _maxHp);
		died		= false;
	}

	private void Die() {
		died	= true;
	}

	public override bool IsGroupDead() {
		return died;
	}
	public override void SetDefaultTarget() {
		// With no enemies left the target is cleared.
		if (EnemiesGroupManager.Instance.entities.Count == 0) {
			_target	= null;
			return;
		}
		if (_autoTarget) {
			SetAutoTarget();
		}else {
			// Manual mode takes the first enemy in list order with non-zero hp; if all are at 0,
			// _target keeps its old value.
			for (int i = 0; i < EnemiesGroupManager.Instance.entities.Count; i++) {
				if (EnemiesGroupManager.Instance.entities[i].hp != 0) {
					_target	= EnemiesGroupManager.Instance.entities[i];
					break;
				}
			}
		}
	}


	public override void SetTarget(EntityBase newTarget) {
		base.SetTarget(newTarget);
		// The marker sits 0.5 units above the target's position; the same offset is used wherever
		// the marker moves.
		targetFeedback.SetNewPosition(newTarget.transform.position + new Vector3(0, 0.5f, 0));

		// ターゲットマーカーのタップ SE ターゲット選択
		Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.TargetSelect);
	}

	//EntityBase リーダーのスルーを避けるために引数変更 ((PlayerEntity)entity)のキャストも可能だけど、ややこしい
	public override void ChangeFormation(EntityBase entityLeader, bool animation) {
		// Picking the current leader does nothing, with no sound and no cut-in.
		if (entityLeader == _formationController.GetFormationLeader()) {
			return; // 同じ場合は切り替えない
		}
		Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.LeaderSelect);
		((PlayerEntity)_formationController.GetFormationLeader()).playerButton.ArrowLeaderVisibility(false);
		
		// The move is always animated here, whatever the animation argument says.
		base.ChangeFormation(entityLeader, true);
		((PlayerEntity)entityLeader).playerButton.ArrowLeaderVisibility(true);

		leaderBubble.Hide();
		Singleton<AutoBattleButton>.Instance.Hide();

		//リーダーの奥義ボタンの演出をキャンセル
		CancelInvoke("FormationCutIn");
		// Both pending calls are cancelled, so quick repeated leader changes play only the last
		// cut-in and restart its 0.5 s delay.
		CancelInvoke("FormationCutinMotionEnd");
		Invoke("FormationCutIn", 0.5f); //ターゲットマークの移動が0.5と同じように変更した する
	}

	public void FormationCutIn() {
		//メニューパネルがUIノット1にあることを利用して、リーダー変更演出の表示順を設定する
		FormationCutInPanelManagerUI curUI	= Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Insert<FormationCutInPanelManagerUI>(Singleton<GameplayController>.Instance.gamePanel.panel.depth - 5);
		curUI.Init(_formationController.GetFormationLeader().myFinishBlowData);
		// Together with the 0.5 s delay in ChangeFormation, the party goes back to Wait 2.5 s
		// after the leader changes.
		Invoke("FormationCutinMotionEnd", 2f);
	}
	public void FormationCutinMotionEnd() {
		Singleton<PlayerTurnController>.Instance.ChangePlayerState(PlayerStates.Wait);
		// The state is read back because ChangePlayerState may not switch; the bubble and auto
		// button come back only in Wait.
		if (Singleton<PlayerTurnController>.Instance.GetState() == PlayerStates.Wait) {
			leaderBubble.Show();
			Singleton<AutoBattleButton>.Instance.Show();
		}
	}

	public void ChangeToNextCharaAsLeader() {
		//リーダーのタップ
		((PlayerEntity)_formationController.GetFormationLeader()).playerButton.ArrowLeaderVisibility(false);
		// The rotation runs only on the player's turn while input is awaited; the arrow below is
		// then shown again on whoever leads.
		if (CanDoActionOnDeck()) {
			_formationController.ChangeToNextCharaAsLeader();
		}
		((PlayerEntity)_formationController.GetFormationLeader()).playerButton.ArrowLeaderVisibility(true);
	}

	//敵が倒れた時のリスナー
	private void HandleOnEnemyDie() {
		SetDefaultTarget();
	}

	//アクション可能か
	public bool CanDoActionOnDeck() {
		//プレイヤーターンだったらtrue
		if (Singleton<TurnManager>.Instance.GetTurnState() == TurnStates.PlayerTurn && Singleton<TurnManager>.Instance.GetTurSubState() == TurnSubStates.InputWait) {
			return true;
		}
		return false;
	}

	//====================

	public void TapFever() {
		// フィーバータップ処理
	}

	//フィーバータイムを使ったら全員のターンを戻す
	public void UseFever() {
		_feverPoint	= 0;
		foreach (EntityBase entityBase in _entities) {
			entityBase.TurnCounterReset();
		}
		feverButton.RefreshButton(_feverPoint);
	}

	public void CheckFeverPoints() {
		int feverCount	= 0;
		foreach (EntityBase entityBase in _entities) {
			// A member counts once its turnCounter is 0; counters 0, 2, 0, 1 give 2 points.
			if (entityBase.turnCounter == 0) {
				feverCount++;
			}
		}
		_feverPoint	= feverCount;

		feverButton.RefreshButton(_feverPoint);
	}

	public void AddFeverPoint() {
		_feverPoint++;
		feverButton.RefreshButton(_feverPoint);
	}

	public void RemoveFeverPoint() {
		_feverPoint--;
		feverButton.RefreshButton(_feverPoint);
	}

	public void TargetMarkDisplay() {
		// In manual mode the marker only moves through SetTarget.
		if (_autoTarget) {
			targetFeedback.SetNewPosition(_target.transform.position + new Vector3(0, 0.5f, 0));
		}
	}

	public void EnemyHpBecame0(EnemyEntity enEntity) {
		//自動でターゲットを選んでいなかったら
		if (!_autoTarget) {
			return;
			
		} //自動くんのコンボ中のターゲット変更はComboUnityControllerでやる コンボ以外はここでやる
		// Outside a running combo, nothing is done here.
		if (Singleton<PlayerTurnController>.Instance.GetState()	!= PlayerStates.PlayCombo ||
			Singleton<PlayerTurnController>.Instance.comboController.GetComboStates() != ComboController.ComboStates.ComboRunning) {
			//コンボ中でもない
			return;
		}
		//自動キャラがターゲットを撃破したから、ターゲットを変更しなきゃいけない    
		if (enEntity == GetTarget() && EnemiesGroupManager.Instance.entities.Count > 1) {
			// Needs more than one enemy in the list; with one left the target stays.
			ChangeTargetOnDuringCombo();
		}
	}

	private void ChangeTargetOnDuringCombo() {
		EntityBase oldTarget	= _target;
		SetAutoTarget();
		// All others may still read as 0 HP while damage is applied, so the old target is kept
		// until a living choice appears.
		if (_target == null) {
			//まだキャラはいるが、皆ターゲットにできない状態。今のはまだ与ダメージやダメージ処理中の影響
			//敵の体力の加算が終わらなきゃいけないから
			_target	= oldTarget;
			return;
		}
		if (_target == oldTarget) {
			//変更しない
			return;
		}
		targetFeedback.SetNewPosition(_target.transform.position + new Vector3(0, 0.5f, 0));
		//カメラも標的の高さに変更してやる
		Singleton<PlayerTurnController>.Instance.comboController.ChangeCameraYpositonOnTargetPosition();
		// The camera follows the new target's height, then the enemy visuals are set so only the
		// new target stands out.
		Singleton<CameraManager>.Instance.MoveCameraOnYAnim();
		//以下ターゲット表示の Visualの変更
		EnemiesGroupManager.Instance.ResetVisual(GetTarget());
		EnemiesGroupManager.Instance.NotTargetEnemiesVisual();
	}

	private void SetAutoTarget() {
		SetAutomaticNewTarget();
	}

	public void SetAutomaticNewTarget() {
		//ターゲットがいないので、null
		if (EnemiesGroupManager.Instance.entities.Count == 0) {
			_target	= null;
			return;
		}
		//一撃で倒せる敵の枠組み
		List<EntityBase> entitiesByAlive	= GetListCanKillInOneBlowEnemy();

		if (entitiesByAlive.Count != 0) {
			// Enemies the attacker can kill in one blow come first; with hp 120, 80 (position 1)
			// and 80 (position 3) and a blow of 100, the 80 at position 1 is picked.
			_target		= GetEntityBestHp(entitiesByAlive);
		}
		else {
			_target		= GetEntityBestHp(EnemiesGroupManager.Instance.entities);
		}
	}

	/// <summary>
	/// Returns the living entity with the lowest hp, ties going to the lower PositionId, or null if
	/// all are at 0.
	/// </summary>
	public EntityBase GetEntityBestHp(List<EntityBase> list) {
		Debug.Log("GetEntityBestHp");
		EntityBase compEntityBase	= null;
		foreach (EntityBase entity in list)	{
			if (entity.hp == 0 ) continue;
			if( compEntityBase != null ) {
				if (entity.hp <= compEntityBase.hp) {
					if (compEntityBase.hp == entity.hp) {
						// Only a strictly lower PositionId replaces the pick, so among equal
						// positions the first in list order wins.
						if (entity.entityData.PositionId < compEntityBase.entityData.PositionId) {
							compEntityBase	= entity;
						}
					} else {
						compEntityBase	= entity;
					}
				}
			}else{
				compEntityBase = entity;
			}

		}
		if (compEntityBase == null) {
			//もう生きてるやついないの場合
			return null;
		}
		
		//ターゲットになる敵が見つかったから そいつ
		return compEntityBase;
	}
	private List<EntityBase> GetListCanKillInOneBlowEnemy(){
		List<EntityBase> entitiesByAlive	= new List<EntityBase>();
		// The attacking id is used as an index into the formation order, so it names a slot, not
		// an entity.
		EntityBase lEntityBase				= _formationController.orderedFormation[Singleton<PlayerTurnController>.Instance.comboController.GetIdAttackingPlayer()].entityBase;
		foreach (EntityBase entity in EnemiesGroupManager.Instance.entities) {
			if (entity.hp == 0) {
				continue;
			}
			// An enemy qualifies when its hp is at most the damage DamageFormula gives for this
			// attacker.
			if (entity.hp <= Singleton<PlayerTurnController>.Instance.comboController.DamageFormula(entity, lEntityBase)) {
				entitiesByAlive.Add(entity);
			}
		}

		return entitiesByAlive;
	}
}
