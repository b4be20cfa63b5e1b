/*
 * Places a group's members on fixed points and keeps their order, where slot 0 is the leader. The
 * group calls InitFormation after its entities exist. Members go either to points in list order or
 * to the point given by their PositionId. A leader change rotates the order one slot per frame
 * until the wanted entity leads, then optionally tweens everyone to their new points. The start
 * and end events let listeners react around the change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening; //Doutween使う

public class FormationController : MonoBehaviour {
	/// <summary>
	/// Slot order; index 0 is always the leader.
	/// </summary>
	private List<FormationPoint>	_orderedFormation; //その陣形の順番を保持する配列
	/// <summary>
	/// When true, each member's point comes from its PositionId instead of its list index.
	/// </summary>
	public bool						positionFromMaster; //座標の決め方　マスターに存在するか
	public Transform[]				points; //味方なら左から1-4のposition座標
	private GroupController			_parentGroupController;

	/// <summary>
	/// Tween length in seconds; the animated change waits 0.2 s longer before ending.
	/// </summary>
	private float timeMove			= 0.25f; //陣形を移動する時の、タイム

	public delegate void FormationEvent();
	public event FormationEvent OnFormationChangeEnd;
	public event FormationEvent OnFormationChangeStart;

	public List<FormationPoint> orderedFormation {
		get { return _orderedFormation; }
	}

	private void Awake() {
		//作る
		_orderedFormation	= new List<FormationPoint>();
	}

	public void Clear() {
		//作る
		_orderedFormation	= new List<FormationPoint>();
	}

	public void InitFormation(GroupController parentgroup) {
		_parentGroupController	= parentgroup;
		if (!positionFromMaster) {
			SetAutoFormation();
		}else {
			SetAutoFormationFromMaster();
		}     
	}

	private void SetAutoFormation() {
		List<EntityBase> entities	= _parentGroupController.entities;
		for (int i = 0; i < _parentGroupController.groupEntityData.Length; i++) {
			entities[i].transform.position	= points[i].position;
			// The sorting layer suffix plus the index sets the draw order, one layer per member.
			entities[i].bodyController.characterSpriteManager.ChangeSortinglayer(_parentGroupController.GetSortingLayerSUffix() + i);
			_orderedFormation.Add(new FormationPoint(i, entities[i]));
		}
	}
	private void SetAutoFormationFromMaster() {
		List<EntityBase> entities	= _parentGroupController.entities;
		for (int i = 0; i < _parentGroupController.groupEntityData.Length; i++) {
			// PositionId starts at 1, so PositionId 2 goes to points[1].
			int lDataPointPosition		= entities[i].entityData.PositionId - 1;//0ベースに変更
			entities[i].transform.position	= points[lDataPointPosition].position;
			entities[i].bodyController.characterSpriteManager.ChangeSortinglayer(_parentGroupController.GetSortingLayerSUffix() + i);
			_orderedFormation.Add(new FormationPoint(lDataPointPosition, entities[i]));
		}
	}

	public EntityBase GetFormationLeader() {
		return _orderedFormation[0].entityBase;
	}

	//引数に移動アニメーションか、瞬間移動なのか bool で指定してください
	public void ChangeFormation(EntityBase newEntityLeader, bool animation) {
		StartCoroutine(ChangeFormationAnimation(newEntityLeader, animation));
	}

	private IEnumerator ChangeFormationAnimation(EntityBase newEntityLeader, bool anim) {
		//陣形変更前に開始前処理
		OnFormationChangeStart();
		Singleton<PlayerTurnController>.Instance.ChangePlayerState(PlayerStates.Formation);
		//リーダーが指定したリーダーになるまで回し続ける
		while (GetFormationLeader() != newEntityLeader) {
			yield return StartCoroutine(ChangeOrderPlusOne(anim));
		}
		//もし演出だったら
		if (anim) {
			for (int i = 0; i < _orderedFormation.Count; i++) {
				_orderedFormation[i].entityBase.bodyController.characterSpriteManager.ChangeSortinglayer(_parentGroupController.GetSortingLayerSUffix() + i);
				// Without anim the order changes but nothing is moved here.
				_orderedFormation[i].entityBase.transform.DOMove(points[_orderedFormation[i].idPoint].position, timeMove);
			}
			yield return new WaitForSeconds(timeMove + 0.2f);
		}
		OnFormationChangeEnd();
	}

	//陣形を入れ替える 1つ右にズレます
	public void ChangeToNextCharaAsLeader(bool animation = false) {
		// The rotation body runs right away up to its first yield, so the order has already
		// changed when OnFormationChangeEnd fires.
		StartCoroutine(ChangeOrderPlusOne(animation));
		OnFormationChangeEnd();
	}

	private IEnumerator ChangeOrderPlusOne(bool anim) {
		List<FormationPoint> TmpOrderedFormation	= new List<FormationPoint>(_orderedFormation);
		_orderedFormation	= new List<FormationPoint>();
		for (int i = 0; i < TmpOrderedFormation.Count; i++) {
			// Slot i takes the entity from slot i-1, so the last member becomes leader; with 4
			// slots, the old slot 3 moves to 0. Point ids are reset to slot indices.
			_orderedFormation.Add(new FormationPoint(i, TmpOrderedFormation[getIndexPrevious(i, TmpOrderedFormation.Count)].entityBase));
		}
		yield return null;
	}

	// 渡されたEntityの陣形上の座標を返す
	public Vector3 GetPositionInFormation(EntityBase entity) {
		for (int i = 0; i < _orderedFormation.Count; i++) {
			if (_orderedFormation[i].entityBase == entity) {
				return points[_orderedFormation[i].idPoint].transform.position;
			}
		}
		Debug.LogWarning("error no entity in the list");
		return Vector3.zero;
	}

	//渡されたEntityの陣形上の位置番号を返す
	public int GetIndexPosition(EntityBase entity) {
		for (int i = 0; i < _orderedFormation.Count; i++) {
			if (_orderedFormation[i].entityBase == entity) {
				return _orderedFormation[i].idPoint;
			}
		}
		// An entity not in the formation gets 0, the same as the first point.
		return 0;
	}

	public int getIndexPrevious(int i, int max) {
		if (i - 1 != -1) {
			return i - 1;
		}else {
			// Wraps around: i = 0 with max = 4 gives 3.
			return max - 1;
		}
	}

}

//陣形の座標と、EntityBaseを入れる
public class FormationPoint {
	public int idPoint;
	public EntityBase entityBase;

	public FormationPoint(int _idPoint, EntityBase _entityBase) {
		idPoint		= _idPoint;
		entityBase	= _entityBase;
	}
}
