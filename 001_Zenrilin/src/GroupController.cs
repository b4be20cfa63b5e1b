/*
 * Unity component that manages a group of child EntityBase objects and sends commands to all of
 * them. Awake records the start position, finds the FormationController among the children and
 * lists every child entity, including inactive ones. Init must run after that, and after
 * _groupEntityData is filled: it activates one child per data entry, then sets up the formation
 * and the default target. Commands for running, idling, winning, losing, continuing, turn counters
 * and effects loop over the current _entities list, which shrinks as entities are removed.
 * Movement uses DOTween on the group transform.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Assertions;
using DG.Tweening;

public class GroupController : MonoBehaviour  {
	protected List<EntityBase> _entities;
	protected FormationController _formationController;
	protected Vector3 _startPosition;
	public string 		groupLayer;
	public EntityType 	entityType;
	public DirectionBody groupDirection;
	protected EntityData[] _groupEntityData;
	public Transform 	groupCenter;
	public Transform 	battlePosition;
	protected EntityBase _target;

	public List<EntityBase> entities{ get { return _entities; } }
	public FormationController formationController { get { return _formationController; } }
	public Vector3 startPosition { get { return _startPosition; } }
	public EntityData[] groupEntityData{ get{ return _groupEntityData; } }

	protected virtual void Awake()
	{
		_startPosition = transform.position;
		_formationController = GetComponentInChildren<FormationController>();
		FillEntityList();
	}

	public virtual void Init()
	{
		InitEntities();
		_formationController.InitFormation(this);
		SetDefaultTarget();
	}

	protected void InitEntities()
	{
		// Copies the list first, because _entities is cleared and then refilled from this copy.
		// There must be at least as many children as data entries. For example, with 5 children
		// and 3 entries, children 0 to 2 are activated, initialised and listed, while children 3
		// and 4 stay inactive and out of the list.
		List<EntityBase> childEntities = new List<EntityBase>(_entities);
		_entities.Clear();
		foreach (EntityBase entity in childEntities)
			entity.gameObject.SetActive(false);
		for(int i = 0; i < _groupEntityData.Length; ++i)
		{	
			childEntities[i].gameObject.SetActive(true);
			childEntities[i].Init(
				LayerMask.NameToLayer(groupLayer),
				this,
				_groupEntityData[i],
				entityType);
			_entities.Add(childEntities[i]);
		}
	}

	public void ResetAll()
	{
		// The list is rebuilt from every child, so inactive ones are reset too. It is filled again
		// afterwards, so it ends up holding all children with ids renumbered from 0.
		FillEntityList();
		foreach (EntityBase entity in _entities)
			entity.Reset();
		FillEntityList();
	}

	protected virtual void FillEntityList()
	{
		// Passing true includes inactive children, and the search also covers this GameObject
		// itself. Ids follow the order the components are found in.
		EntityBase[] childEntities = gameObject.GetComponentsInChildren<EntityBase>(true);

		_entities = new List<EntityBase>();

		int entityId = 0;
		foreach (var entity in childEntities) {
			_entities.Add(entity);
			entity.entityId = entityId++;
		}
	}

	protected void RemoveEntityFromList(EntityBase entity)
	{
		_entities.Remove(entity);
	}

	public void HideGroup()
	{
	}

	public void ShowAllGroup()
	{
	}

	/// <summary>
	/// Returns true only if no listed entity has dead == false, so an empty list also counts as
	/// dead.
	/// </summary>
	public virtual bool IsGroupDead()
	{
		bool entitiesDead = true;
		foreach (EntityBase entity in _entities)
		{
			if (entity.dead == false)
			{
				entitiesDead = false;
			}
		}
		return entitiesDead;
	}

	public virtual void EntityDied()
	{
	}

	/// <summary>
	/// EntityDied runs even if the entity was not in the list.
	/// </summary>
	public void RemoveEntityFromGroup(EntityBase entity)
	{
		_entities.Remove(entity);
		EntityDied();
	}

	/// <summary>
	/// Unlike IsGroupDead, this checks only whether the list is empty, not each entity's dead flag.
	/// </summary>
	public bool IsGroupAllKilled()
	{
		if (_entities.Count != 0)
			return false;
		return true;
	}

	public void TeleportGroup(Vector3 position)
	{	
		// Sets the local position instantly, whereas MoveGroup tweens the world position.
		transform.localPosition = position;
	}

	public void MoveGroup(Vector3 positionEnd,float time, bool saveStatPosition=true)
	{
		// The flag decides only whether the completion callback is attached; both branches run the
		// same tween.
		if (saveStatPosition) {
			transform.DOMove (positionEnd, time).OnComplete (OnCompleteGroupMove).SetEase (Ease.Unset);
		} else {
			transform.DOMove (positionEnd, time).SetEase (Ease.Unset);
		}
	}

	private void OnCompleteGroupMove()
	{
	}

	/// <summary>
	/// Reads through the virtual GetTarget, so a subclass override also changes what this property
	/// returns.
	/// </summary>
	public EntityBase target{get{ return GetTarget(); }}

	public virtual void SetTarget(EntityBase newTarget)
	{
		_target = newTarget;
	}

	public virtual EntityBase GetTarget()
	{
		return _target;
	}

	public virtual void SetDefaultTarget()
	{
	}

	public void GroupRun()
	{
		foreach (EntityBase entity in _entities)
			entity.Run();
	}

	public void GroupIdle()
	{
		foreach (EntityBase entity in _entities)
			entity.Idle();
	}

	public void GroupWin()
	{
		foreach (EntityBase entity in _entities)
			entity.Win();
	}
	public void GroupLose()
	{
		foreach (EntityBase entity in _entities)
			entity.Lose();
	}
	public void GroupContinue()
	{
		foreach (EntityBase entity in _entities)
			entity.Continue();
	}

	public bool isEntityAttacking()
	{
		foreach(EntityBase entity in _entities)
		{
			// Returns as soon as any one entity is in the Attack state.
			if (entity.GetState() == EntityBase.EntityState.Attack)
				return true;
		}
		return false;
	}

	public virtual void ChangeFormation(EntityBase entityLeader, bool animation)
	{
		_formationController.ChangeFormation(entityLeader, animation);
	}

	public void DecrementGroupTurn()
	{
		foreach(EntityBase entity in _entities)
		{
			entity.TurnDecrement();
		}
	}

	public void AddTurnToGroup(int amount)
	{
		foreach(EntityBase entity in _entities)
		{
			entity.TurnAdd(amount);
		}
	}

	public void AddTurnToGroupBySkillEffectCheck(int amount)
	{
		foreach(EntityBase entity in _entities)
		{
			// Every listed entity must be an EnemyEntity. Only those whose buff_type is not 0 get
			// the extra turns.
			if((entity as EnemyEntity).buff_type != 0)
				entity.TurnAdd(amount);
		}
	}

	public void RefreshGroupTurnCounter()
	{
		foreach(EntityBase entity in _entities)
		{
			entity.RefreshTurnCounter(false);
		}
	}

	/// <summary>
	/// Returns "Enemy" only for EntityType.ENEMY. Every other type maps to "Player".
	/// </summary>
	public string GetSortingLayerSUffix()
	{
		if (entityType == EntityType.ENEMY)
			return "Enemy";
		return "Player";
	}

	public virtual void PlayTurnEffect()
	{
		foreach(EntityBase entity in entities)
		{
			// Spawns one pooled turn effect at each entity's current position.
			Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effTurn,entity.transform.position);
		}
	}
}
