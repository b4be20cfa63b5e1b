/*
 * Player character built on the base entity. It adds battle voices, the finish blow and a skill
 * button that shows the turn counter. It also subscribes to formation-change and player-wait
 * events: these set the FormationChange or Idle state and swap the shadow between the element tint
 * and plain black. While attacking, its sorting layer is raised by 5 slots.
 */
using UnityEngine;

public class PlayerEntity : EntityBase
{
    public GameObject shadowFront;
    PlayerButton _playerButton;
    public PlayerButton playerButton { get { return _playerButton; } }
    public int chargePower;

    /// <summary>
    /// InitFinishBlow runs after base.Init because it reads the entity data that Init stores. Each
    /// call adds another set of event subscriptions.
    /// </summary>
    public override void Init(int layer, GroupController groupController, EntityData entityData, EntityType entityType)
    {
        base.Init(layer, groupController, entityData, entityType);
        InitFinishBlow();

        DeckGroupManager.Instance.formationController.OnFormationChangeStart += HandleOnFormationChangeStart;
        DeckGroupManager.Instance.formationController.OnFormationChangeEnd += HandleOnFormationChangeEnd;
        Singleton<PlayerTurnController>.Instance.OnPlayerWaitStart += HandleOnPlayerWaitStart;
        Singleton<PlayerTurnController>.Instance.OnPlayerWaitStop += HandleOnPlayerWaitStop;
    }
    
    /// <summary>
    /// RefreshTurnCounter goes through _playerButton, so this must run before any turn change or
    /// UseSkill.
    /// </summary>
    public void SetPlayerButton(PlayerButton playerButton)
    {
        _playerButton = playerButton;
        playerButton.SetButton(this);
        RefreshTurnCounter(false);
    }

    public override void Attack()
    {
        Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Battle_Attack, _entityData.character_id);
        base.Attack();
    }

    public override void FinishBlowAttack(FinishBlowAttackType finishblowAttackType)
    {
        Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Battle_Finish, _entityData.character_id);
        base.FinishBlowAttack(finishblowAttackType);
    }

    /// <summary>
    /// Routes the hit to the normal combo or the fever combo, depending on which attack state is
    /// current.
    /// </summary>
    public override void AtkDammage()
    {
        base.AtkDammage();
        if (_stateMachine.CurrentState == EntityState.Attack)
        {
            Singleton<PlayerTurnController>.Instance.comboController.AtackCombo(this);
        }
        else if (_stateMachine.CurrentState == EntityState.FeverAttack)
        {
            Singleton<PlayerTurnController>.Instance.feverComboController.AtackCombo(this);
        }
    }

    public override void TurnDecrement()
    {
        // Returning early at 0 avoids replaying the counter refresh animation when nothing
        // changed.
        if (turnCounter == 0)
            return;

        _turnCounter--;
        _turnCounter = Mathf.Max(0, _turnCounter);
        RefreshTurnCounter(true);
    }

    public override void RefreshTurnCounter(bool anim)
    {
        _playerButton.RefreshSkillTurn(_turnCounter, anim);
    }

    public void DisableSkillButtonEffect()
    {
        _playerButton.DisableSkillTurnAnim();
    }

    void HandleOnFormationChangeEnd()
    {
        Idle();
    }

    void HandleOnFormationChangeStart()
    {   
        _stateMachine.ChangeState(EntityState.FormationChange);
    }
   
    protected override void ChangeSortingLayerOnAttack()
    {
        // E.g. formation index 2 switches to layer "Player7". The switch is skipped while
        // DeckGroupManager reports an attack in progress.
        if (!DeckGroupManager.Instance.isEntityAttacking())
        {
            _bodyController.characterSpriteManager.ChangeSortinglayer(string.Concat("Player", _myGroupController.formationController.GetIndexPosition(this) + 5));
        }
    }

    protected override void ResetSortingLayer()
    {
        // Returns to the layer of the formation index, e.g. "Player2".
        _bodyController.characterSpriteManager.ChangeSortinglayer(string.Concat("Player", _myGroupController.formationController.GetIndexPosition(this)));
    }

    protected override void SetShadowElement()
    {
        base.SetShadowElement();
        shadowFront.SetActive(true);
    }

    protected override void SetRegularShadow()
    {
        base.SetRegularShadow();
        shadowFront.SetActive(false);
    }

    /// <summary>
    /// Removes the confirmation panel, plays the skill and resets the counter to its maximum with a
    /// refresh animation.
    /// </summary>
    public override void UseSkill()
    {
        Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Battle_Skill, entityData.character_id);
        Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.SkillCutIn, true);
        Singleton<BattleDataMining>.Instance.AddSkillCount();
        Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Remove<SkillVerificationPanelManagerUI>(2);
        _mySkill.PlaySkillAnimation();
        TurnCounterReset();
        RefreshTurnCounter(true);
    }

    /// <summary>
    /// Outside the wait phase the shadow turns plain black, and the front shadow is hidden.
    /// </summary>
    void HandleOnPlayerWaitStop()
    {
        if (changeColorShadow == true)
        {
            SetRegularShadow();
        }
    }

    void HandleOnPlayerWaitStart()
    {
        if (changeColorShadow == true)
        {
            SetShadowElement();
        }
    }
}
