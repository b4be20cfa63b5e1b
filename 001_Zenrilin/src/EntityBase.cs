/*
 * Drives one battle character. Awake builds a state machine that only records which combat state
 * the entity is in. Init must run before anything else: it sets up the body, stats, skill, pooled
 * effects and turn counter, in that order. Attack, FeverAttack and FinishBlowAttack snap the
 * entity next to its group's target and play an animation; AtkEnd and FinishBlowAtkEnd tween it
 * back to its formation slot and end in Idle. Update keeps the shadow on the ground only while
 * running, attacking or changing formation. Damage, heal, death, sorting-layer and skill hooks are
 * left empty here for subclasses to fill.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Guarantees that a ComboAnimController exists, so the GetComponent call in Awake always finds
/// one.
/// </summary>
[RequireComponent(typeof(ComboAnimController))]
public class EntityBase : MonoBehaviour
{
    //Entity base
    protected int _myLayer;
    protected GroupController _myGroupController;
    public GroupController myGroupController { get { return _myGroupController; } }
    /// <summary>
    /// GetState returns none before Awake has built the machine; AttackMove and none are never
    /// registered as states.
    /// </summary>
    public enum EntityState { none, Attack, AttackMove, FinishBlowAttack, FeverAttack, Idle, Damage, Dead, Run, ReturnToStart, FormationChange }
    protected StateMachine<EntityState> _stateMachine;
    protected EntityAnimController _entityAnimController;
    public EntityAnimController entityAnimController { get { return _entityAnimController; } }
    protected ComboAnimController _comboAnimController;
    public ComboAnimController comboAnimController { get { return _comboAnimController; } }
    protected EntityType _entityType;
    public EntityType entityType { get { return _entityType; } }
    protected EffectSetData _effectSetData;
    public EffectSetData effectSetData { get { return _effectSetData; } }
    [HideInInspector]
    public EntityBase myTarget;
    public int entityId;
    public SpriteRenderer shadow;
    /// <summary>
    /// Vertical offset added to the ground height whenever the shadow is placed or tweened.
    /// </summary>
    public float yShadow;
    /// <summary>
    /// Current health, reduced by ReceiveDamage and floored at 0; hpmax stores the value from Init
    /// as the full amount.
    /// </summary>
    public int hp;
    [HideInInspector]
    public int hpmax;
    public int atk;
    [HideInInspector]
    public int def;
    [HideInInspector]
    public int heal;
    [HideInInspector]
    public int buff_type;
    [HideInInspector]
    public int debuff_type;
    [HideInInspector]
    public int effect_turn;
    /// <summary>
    /// Keeps Update from touching the shadow or the formation before Init has created the body.
    /// </summary>
    protected bool initialized = false;
    public bool dead;
    protected EntityData _entityData;
    /// <summary>
    /// When true, Init tints the shadow with the element color; PlayerEntity also checks it when
    /// swapping shadow colors between wait phases.
    /// </summary>
    public bool changeColorShadow = true;

    /// <summary>
    /// Every state is added with null callbacks, so ChangeState only records CurrentState, which
    /// Update, Attack and PlayerEntity then test.
    /// </summary>
    protected virtual void Awake()
    {
        _comboAnimController = GetComponent<ComboAnimController>();

        _stateMachine = new StateMachine<EntityState>();
        _stateMachine.AddState(EntityState.Attack, null, null, null);
        _stateMachine.AddState(EntityState.FeverAttack, null, null, null);
        _stateMachine.AddState(EntityState.FinishBlowAttack, null, null, null);
        _stateMachine.AddState(EntityState.Idle, null, null, null);
        _stateMachine.AddState(EntityState.Damage, null, null, null);
        _stateMachine.AddState(EntityState.Dead, null, null, null);
        _stateMachine.AddState(EntityState.Run, null, null, null);
        _stateMachine.AddState(EntityState.ReturnToStart, null, null, null);
        _stateMachine.AddState(EntityState.FormationChange, null, null, null);
    }

    public EntityData entityData { get { return _entityData; } }

    /// <summary>
    /// Copies stats from the entity data and clears the effect fields, using -1 for the buff and
    /// debuff types; hpmax equals hp, so the entity starts at full health.
    /// </summary>
    void InitParameter()
    {
        hp = entityData.hp;
        hpmax = hp;
        atk = entityData.atk;
        def = entityData.def;
        heal = entityData.heal;
        buff_type = -1;
        debuff_type = -1;
        effect_turn = 0;
    }

    /// <summary>
    /// The order matters: InitBody creates _bodyController, which OverrideMotion needs, and
    /// InitSkill sets _mySkillData, which InitTurn reads.
    /// </summary>
    public virtual void Init(int layer, GroupController groupController, EntityData entityData, EntityType entityType)
    {
        _entityData = entityData;
        _entityType = entityType;
        _myLayer = layer;
        _myGroupController = groupController;

        InitBody();
        InitParameter();
        InitSkill();
        InitEffect();
        InitTurn();

        _bodyController.OverrideMotion(Singleton<BattleSystemManager>.Instance.GetAnimSetDataById(entityData.animset_id));
        if(changeColorShadow == true)
        {
            SetShadowElement();
        }

        initialized = true;
        // Shows the shadow and clears dead, so the entity starts alive after every Init.
        shadow.gameObject.SetActive(true);
        dead = false;
    }

    /// <summary>
    /// Destroys the body object and the skill; Init has to run again before the entity can be used.
    /// </summary>
    public virtual void Reset()
    {
        if (_bodyController != null)
            Destroy(_bodyController.gameObject);

        if (_mySkill != null)
            _mySkill.Destroy();
    }

    /// <summary>
    /// Picks the height the shadow follows: the formation slot while running, the target while
    /// attacking, and the entity's own height during a formation change.
    /// </summary>
    protected virtual void Update()
    {
        if (!initialized)
            return;

        if (_stateMachine.CurrentState == EntityState.Run)
        {
            KeepShadowOnTheGround(ShadowType.lookStartY);
        }
        else if (_stateMachine.CurrentState == EntityState.Attack)
        {
            KeepShadowOnTheGround(ShadowType.lookTargetY);
        }
        else if (_stateMachine.CurrentState == EntityState.FormationChange)
        {
            KeepShadowOnTheGround(ShadowType.lookEntityY);
        }
    }

    public EntityState GetState()
    {
        if (_stateMachine != null)
            return _stateMachine.CurrentState;

        return EntityState.none;
    }

    protected BodyController _bodyController;
    public BodyController bodyController { get { return _bodyController; } }

    /// <summary>
    /// Loads the prefab named "Body" plus body_type, e.g. body_type 3 gives "Body3". It parents the
    /// body at the entity's origin, applies the layer, finds the anim controller in the children,
    /// and flips the body to face the group's direction.
    /// </summary>
    protected virtual void InitBody()
    {
        GameObject bodyPrefab = Instantiate(Resources.Load("Body"+_entityData.body_type), Vector3.zero, Quaternion.identity) as GameObject;
        bodyPrefab.transform.parent = transform;
        bodyPrefab.transform.localPosition = Vector3.zero;
        _bodyController = bodyPrefab.GetComponent<BodyController>();
        LayerUtils.SetLayerOnAllRecursive(bodyPrefab, _myLayer);
        _entityAnimController = bodyPrefab.GetComponentInChildren<EntityAnimController>();
        _bodyController.BodyFlip(_myGroupController.groupDirection);

        _bodyController.Init(_entityData);
    }

    /// <summary>
    /// Pre-registers the start, damage, middle and move effects of this entity's effect set with
    /// the pool, each with a count of 5.
    /// </summary>
    void InitEffect()
    {
        _effectSetData = Singleton<BattleSystemManager>.Instance.GetEffectSETDataById(entityData.effect_set_id);
        Singleton<EffectPoolManager>.Instance.AddEffectToPoolManager(_effectSetData.atk_start, 5, false);
        Singleton<EffectPoolManager>.Instance.AddEffectToPoolManager(_effectSetData.atk_dmg, 5, false);
        Singleton<EffectPoolManager>.Instance.AddEffectToPoolManager(_effectSetData.atk_middle, 5, false);
        Singleton<EffectPoolManager>.Instance.AddEffectToPoolManager(_effectSetData.move, 5, false);
    }

    //Attack
    Vector3 _startPosition { get {return _myGroupController.formationController.GetPositionInFormation(this);} }
    public Vector3 startPosition { get { return _startPosition; } }
    /// <summary>
    /// Duration in seconds of the DOTween moves back to the start position.
    /// </summary>
    float _speedMove = 0.2f;

    /// <summary>
    /// Ignored while already attacking. The move effect spawns at the old position before the
    /// entity is snapped, with no tween, to the attack spot.
    /// </summary>
    public virtual void Attack()
    {
        if (_stateMachine.CurrentState == EntityState.Attack)
            return;

        if(_myGroupController)
		    ChangeSortingLayerOnAttack();
        Singleton<EffectPoolManager>.Instance.Spawn(_effectSetData.move, transform.position);
        //Target Select
        myTarget = _myGroupController.target;
        //Move
        transform.position = GetPositionMoveAttack();
        _entityAnimController.Atk();
        _stateMachine.ChangeState(EntityState.Attack);
    }

    /// <summary>
    /// Unlike Attack, this does not set myTarget, spawn the move effect or check for a group
    /// controller.
    /// </summary>
    public void FeverAttack()
    {
        if (_stateMachine.CurrentState == EntityState.FeverAttack)
            return;

        ChangeSortingLayerOnAttack();
        //Move
        transform.position = GetPositionMoveAttack();
        _entityAnimController.Atk();
        _stateMachine.ChangeState(EntityState.FeverAttack);
    }

    public virtual void AtkDammage()
    {
    }

    public virtual void TurnAffectedBySkill()
    {
    }

    public virtual void PlayDamageMotion()
    {
        _entityAnimController.Dmg();
    }

    public void AtkEnd()
    {
        ReturnToStartPosition();
    }

    /// <summary>
    /// The state changes first, so Update stops steering the shadow (ReturnToStart has no shadow
    /// case). The body and the shadow are then tweened separately to the slot, and the shadow gets
    /// the yShadow offset.
    /// </summary>
    public void ReturnToStartPosition()
    {
        _stateMachine.ChangeState(EntityState.ReturnToStart);
        ResetSortingLayer();
        transform.DOMove(_startPosition, _speedMove).OnComplete(OnCompleteReturnToStartPosition);
        shadow.transform.DOMove(_startPosition + new Vector3(0,yShadow,0), _speedMove);
    }

    public virtual void OnCompleteReturnToStartPosition()
    {
        Idle();
    }

    /// <summary>
    /// Melee (atk_type 1) stands 1.7 units beside the target's body: an enemy at target x minus
    /// 1.7, a player at target x plus 1.7. Other attack types use the target's root and 2.8 units
    /// for enemies, or 4.8 on the other side for players.
    /// </summary>
    protected Vector3 GetPositionMoveAttack()
    {
        float adjust = 1.7f;
        if (_myGroupController.entityType == EntityType.PLAYER)
            adjust = -1.7f;

        Vector3 positionPeek;
        if (_entityData.atk_type == 1)
        {
            positionPeek = _myGroupController.target.bodyController.transform.position + Vector3.left * adjust;
        }
        else
        {
            adjust = 2.8f;
            if (_myGroupController.entityType == EntityType.PLAYER)
                adjust = -4.8f;

            positionPeek = _myGroupController.target.transform.position + Vector3.left * adjust; ;
        }

        return positionPeek;
    }

    /// <summary>
    /// The state is set before the move. A value of inPlace matches neither branch, so the entity
    /// stays where it is.
    /// </summary>
    public virtual void FinishBlowAttack(FinishBlowAttackType finishblowAttackType)
    {
        ChangeSortingLayerOnAttack();
        _stateMachine.ChangeState(EntityState.FinishBlowAttack);

        //Move
        if (finishblowAttackType == FinishBlowAttackType.toCenter)
        {
            transform.position = DeckGroupManager.Instance.positionForFinishBlow.position;
        }
        else if (finishblowAttackType == FinishBlowAttackType.toTarget)
        {
            transform.position = GetPositionMoveAttack();
        }
        _entityAnimController.FinishBlow();
    }

    /// <summary>
    /// Besides returning home, this ends the current combo on the player turn controller.
    /// </summary>
    public void FinishBlowAtkEnd()
    {
        ReturnToStartPosition();
        ResetSortingLayer();
        Singleton<PlayerTurnController>.Instance.comboController.ComboEnd();
    }

    public void Run()
    {
        _entityAnimController.Run();
        _stateMachine.ChangeState(EntityState.Run);
    }

    public void Idle()
    {
        _entityAnimController.Idle();
        _stateMachine.ChangeState(EntityState.Idle);
    }

    public void Win()
    {
        _entityAnimController.Win();
    }

    public void Lose()
    {
        _entityAnimController.Lose();
    }

    public void Continue()
    {
        _entityAnimController.Continue();
    }

    //Turn
    protected int _turnCounter = 1;
    public int turnCounter { get { return _turnCounter; } }
    protected int _maxTurnCounter = 1;

    /// <summary>
    /// Needs _mySkillData to be set, which Init ensures by calling InitSkill first.
    /// </summary>
    public virtual void InitTurn()
    {
        _maxTurnCounter = _mySkillData.counter;
        _turnCounter = _maxTurnCounter;
    }

    public virtual void TurnDecrement()
    {
        // With the clamp, a counter that is already 0 stays 0 instead of going to -1.
        _turnCounter--;
        _turnCounter = System.Math.Max(0, _turnCounter);
    }

    /// <summary>
    /// Adds with no clamp and then refreshes the display through the subclass hook.
    /// </summary>
    public virtual void TurnAdd(int amount)
    {
        _turnCounter += amount;
        RefreshTurnCounter(true);
    }

    public virtual void RefreshTurnCounter(bool anim)
    {
    }

    public virtual void TurnCounterReset()
    {
        _turnCounter = _maxTurnCounter;
    }

    //Health
    public virtual void ReceiveDamage(int amount, EntityBase from)
    {
        // The text shows the amount as passed in, before the minimum: an amount of 0 shows "0" but
        // still takes 1 hp.
        Singleton<GameplayController>.Instance.floatingTextManagerDamage.SpawnFloatingText(amount.ToString(), transform.position + new Vector3(0, 1f, 0));

        amount = Mathf.Max(amount, 1);

        hp -= amount;
        hp = System.Math.Max(hp, 0);
    }

    public virtual void ReceiveHeal(int amount, EntityBase from)
    {
    }

    /// <summary>
    /// Returns true and calls Die when hp has reached 0; the caller treats true as the end of the
    /// round.
    /// </summary>
    public bool VerifDie()
    {
        bool round_end = false;
        if (hp <= 0)
        {
            round_end = true;
            Die();
        }
        return round_end;
    }

    public virtual void Die()
    {
    }

    public virtual void Destroy()
    {
    }

    protected virtual void CheckItemDrop()
    {
    }

    //Skill
    protected SkillBase _mySkill;
    protected SkillData _mySkillData;
    public SkillData skillData { get { return _mySkillData; } }
    protected SkillBase[] _mySkills;
    protected SkillBase[] _mySkillDatas;

    /// <summary>
    /// Looks the skill up by primary key and the enemy flag, then creates the skill and Inits it
    /// when the data is found.
    /// </summary>
    protected virtual void InitSkill()
    {
        _mySkillData = Singleton<BattleSystemManager>.Instance.GetSkillDataByPrimaryKey(entityData.primary_key, entityData.Enemyflg);
        if (_mySkillData != null)
            _mySkill = Singleton<SkillManager>.Instance.AddSkillToCharacter(_mySkillData, this);

        if (_mySkill != null)
            _mySkill.Init(_mySkillData, this);
    }

    /// <summary>
    /// Same lookup as InitSkill but for a given skill_id, replacing the current skill data.
    /// </summary>
    protected virtual void UseSkillChange(int skill_id)
    {
        _mySkillData = Singleton<BattleSystemManager>.Instance.GetSkillDataByPrimaryKeyAndSkillId(entityData.primary_key, skill_id, entityData.Enemyflg);
        if (_mySkillData != null)
            _mySkill = Singleton<SkillManager>.Instance.AddSkillToCharacter(_mySkillData, this);

        if (_mySkill != null)
            _mySkill.Init(_mySkillData, this);
    }

    /// <summary>
    /// Switches the player turn to Transition before pushing the confirmation panel, and passes the
    /// current turnCounter.
    /// </summary>
    public virtual void SkillVerification()
    {
        Singleton<PlayerTurnController>.Instance.ChangePlayerState(PlayerStates.Transition);
        SkillVerificationPanelManagerUI ui = Singleton<GameplayController>.Instance.gameSceneController. sceneUI.Push<SkillVerificationPanelManagerUI>(1);
        ui.Init (_mySkillData, this, turnCounter);        
    }

    public virtual void UseSkill()
    {
    }

    public virtual void FirstAttackSkill()
    {
    }

    public void SkillMotion()
    {
        _entityAnimController.Skill();
    }

    //Finish Blow
    protected SkillBase _myFinishBlow;
    protected SkillData _myFinishBlowData;
    public SkillData myFinishBlowData { get { return _myFinishBlowData; } }
    /// <summary>
    /// A finish_blow_id of 0 means the entity has none. FinishBlow, FinishBlowAction and
    /// GetCounterFinishBlow rely on this having created _myFinishBlow.
    /// </summary>
    protected void InitFinishBlow()
    {
        if (entityData.finish_blow_id == 0)
            return;

        _myFinishBlowData = Singleton<BattleSystemManager>.Instance.GetFinishBlowDataById(entityData.finish_blow_id);
        _myFinishBlow = Singleton<SkillManager>.Instance.AddSkillToCharacter(_myFinishBlowData, this);
        _myFinishBlow.Init(_myFinishBlowData, this);
    }

    public void FinishBlow()
    {
        _myFinishBlow.PlaySkillAnimation();
    }

    /// <summary>
    /// Damage is applied first, then the background shakes and the skill's effect and damage
    /// animation play.
    /// </summary>
    public void FinishBlowAction()
    {
        _myFinishBlow.Action();
        Singleton<BackgroundManager>.Instance.ShakeBackGround(ShakeType.finishBlow);
        _myFinishBlow.skillAnimationBase.SkillDamageEffect();
        _myFinishBlow.skillAnimationBase.SkillDamageAnimation();
    }

    public int GetCounterFinishBlow()
    {
        return _myFinishBlowData.counter;
    }

    //Shadow
    protected virtual void SetShadowElement()
    {
        shadow.color = Singleton<Element>.Instance.GetColorByElement(_entityData.element);
    }

    protected virtual void SetRegularShadow()
    {
        // Plain black at 50% alpha, used in place of the element tint.
        shadow.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f);
    }

    /// <summary>
    /// x follows the body, z follows the entity, and y is picked by shadowType plus yShadow.
    /// </summary>
    void KeepShadowOnTheGround(ShadowType shadowType = ShadowType.lookStartY)
    {
        if (shadowType == ShadowType.lookStartY)
        {
            shadow.transform.position = new Vector3(bodyController.transform.position.x, _startPosition.y + yShadow, transform.position.z);
        }
        else if (shadowType == ShadowType.lookTargetY)
        {
            shadow.transform.position = new Vector3(bodyController.transform.position.x, _myGroupController.target.transform.position.y + yShadow, transform.position.z);
        }
        else if (shadowType == ShadowType.lookEntityY)
        {
            shadow.transform.position = new Vector3(bodyController.transform.position.x, transform.position.y + yShadow, transform.position.z);
        }
    }

    protected virtual void ChangeSortingLayerOnAttack()
    {
    }

    protected virtual void ResetSortingLayer()
    {
    }

    //Util functions
    public float DistanceBodyStartPoint()
    {
        // Straight-line distance from the body to the formation slot.
        return Vector3.Distance(_bodyController.transform.position, _startPosition);
    }

    public void PrintEntityData()
    {
        Debug.Log("SpriteID:" + _entityData.sprite_id + " CharacterId:" + entityData.character_id + " FinishBlow:" + _entityData.finish_blow_id+"fb formula" + _myFinishBlowData.id_formula +
            "fb match" + _myFinishBlowData.match + "fb value" + _myFinishBlowData.value + " SkillId:" + _entityData.skill_id + " Skill turn:" + _mySkillData.counter + " Skill type:" + _mySkillData.skill_type + 
            "atkType:" + _entityData.atk_type + "effectData" + _entityData.effect_set_id);
    }

    /// <summary>
    /// The base entity never takes an AI action and returns false.
    /// </summary>
    public virtual bool Ai()
    {
        return false;
    }
}
