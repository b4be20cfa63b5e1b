/*
 * Builds each enemy wave and drives the enemy display during battle. Init clears the formation and
 * unloads the sprite bundles of the wave before that no party member shares. It then loads the
 * wave's data and hands one pre-placed HP gauge to each enemy in list order. Enemies always target
 * the party's current leader, and each death raises OnEnemyDie for the deck's retargeting. The
 * visual helpers dim every non-target enemy during a combo and restore the normal look.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemiesGroupManager : GroupController {
	private static EnemiesGroupManager _instance;

	public delegate void EnemiesGroup();
	public event EnemiesGroup OnEnemyDie;
	public event EnemiesGroup OnCurrentTargetHp0;

	public Transform enemyHpGaugeContainer;
	public Color notTargetComboColor;
	/// <summary>
	/// Sprite ids of the current wave, used to decide what to unload when the next wave starts.
	/// </summary>
	private List<string> loadedEnemySpriteList;
	private EnemyHpGauge[] _enemiesGaugeList;

	public static EnemiesGroupManager Instance {
		get {
			if (_instance == null) {
				_instance	= (EnemiesGroupManager)FindObjectOfType(typeof(EnemiesGroupManager));
				if (_instance == null) {
					Debug.LogError(typeof(EnemiesGroupManager) + "is nothing");
				}
			}
			return _instance;
		}
	}

	protected override void Awake() {
		base.Awake();
		GetHpGaugeInContainer();
		loadedEnemySpriteList	= new List<string>();
	}

	public void Init(int waveNum) {
		//陣形の初期化
		_formationController.Clear();
		// Runs before the new ids are recorded, so it compares the previous wave's sprites against
		// the party's.
		DeleteSpriteUnusedFromMemory();
		EntityData[] entityData	= Singleton<BattleSystemManager>.Instance.WaveEnemyEntityDatas[waveNum];
		_groupEntityData		= entityData;
		SetListSpriteOnMemory();
		base.Init();        
		InitHpGaugeForEnemies();
	}

	//set default target leader
	public override void SetDefaultTarget() {
		_target		= DeckGroupManager.Instance.formationController.GetFormationLeader();
	}

	//常に味方のリーダーをターゲットにする
	public override EntityBase GetTarget() {
		// Re-read on every call so enemy attacks follow a leader change without other updates.
		_target		= DeckGroupManager.Instance.formationController.GetFormationLeader();
		return _target;
	}


	public void GetHpGaugeInContainer() {
		// Gauges are found once in Awake and then hidden until assigned.
		_enemiesGaugeList	= enemyHpGaugeContainer.GetComponentsInChildren<EnemyHpGauge>();
		foreach (EnemyHpGauge item in _enemiesGaugeList) {
			item.gameObject.SetActive(false);
		}
	}

	public void InitHpGaugeForEnemies() {
		for (int i = 0; i < _entities.Count; i++) {
			// Gauge i goes to enemy i, so the container needs at least as many gauges as the
			// largest wave.
			_enemiesGaugeList[i].gameObject.SetActive(true);
			((EnemyEntity)_entities[i]).SetEnemyHpGauge(_enemiesGaugeList[i]);
			((EnemyEntity)_entities[i]).GetEnemyHpGauge().RefreshCountTurn(((EnemyEntity)_entities[i]).turnCounter, false);
		}
	}

	public void ShowAllTurnCounter() {
		foreach (EntityBase entity in entities) {
			((EnemyEntity)entity).GetEnemyHpGauge().ShowTurn();
		}
	}

	public override void EntityDied() {
		// The deck subscribes to this in its Awake and resets its target on each death.
		OnEnemyDie();
	}



	#region VISUAL_FUNCTIONS
	public void NotTargetEnemiesVisual() {
		foreach (EntityBase en in _entities) {
			if (en != DeckGroupManager.Instance.target) {
				// Non-targets move to the "GameField" layer, get the combo tint and lose their
				// gauge; ResetVisual undoes all three.
				LayerUtils.SetLayerOnAllRecursive(en.bodyController.gameObject, LayerMask.NameToLayer("GameField"));
				en.bodyController.characterSpriteManager.ChangeColorAll(notTargetComboColor);
				(en as EnemyEntity).GetEnemyHpGauge().Hide();
			}
		}
	}

	public void ResetVisualAll() {
		foreach (EntityBase en in _entities) {
			ResetVisual(en);
		}
	}

	public void ResetVisual(EntityBase en) { //元に戻すやつ
		LayerUtils.SetLayerOnAllRecursive(en.bodyController.gameObject, LayerMask.NameToLayer("Enemies"));
		en.bodyController.characterSpriteManager.ChangeColorAll(Color.white);
		(en as EnemyEntity).GetEnemyHpGauge().Show();
	}

	public void ShowTurnCounter() {
		foreach (EntityBase en in _entities) {
			(en as EnemyEntity).GetEnemyHpGauge().ShowTurn();
			(en as EnemyEntity).TurnAffectedBySkill();
		}
	}
	#endregion

	private void SetListSpriteOnMemory() {
		loadedEnemySpriteList.Clear();
		foreach (EntityData item in _groupEntityData) {
			// Ids are stored as strings to match the names used by the bundle unloading.
			loadedEnemySpriteList.Add(item.sprite_id.ToString());
		}
	}

	private void DeleteSpriteUnusedFromMemory() {
		bool isThisUsedSprite	= false;
		foreach (string loadedId in loadedEnemySpriteList) {
			isThisUsedSprite	= false;
			foreach (EntityBase entityBase in DeckGroupManager.Instance.entities) {
				// A sprite shared with any party member stays loaded.
				if (entityBase.entityData.sprite_id.ToString() == loadedId) {
					isThisUsedSprite	= true;
				}
			}
			if (!isThisUsedSprite) {
				//メモリから消す
				string assetBundleName	= AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterBattle, loadedId);
				AssetBundleResourceLoader.UnloadByFileName(assetBundleName);
			}
		}
	}
}
