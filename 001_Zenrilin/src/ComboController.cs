/*
 * Runs one player combo through a five-state machine: ComboWait until the first tap, ComboRunning
 * while a countdown lasts and each hit is graded by how high the target bounces, then ComboBreak,
 * and then either ComboFinishBlow or ComboEnd. Taps make the next formation member attack, and
 * each landed hit comes back through AtackCombo, which deals damage, grades the timing as just,
 * good or bad, adds time back and narrows the grading bands. After the countdown runs out,
 * coroutines wait for enemies to land and allies to idle, restore the camera and both groups,
 * report the combo to BattleDataMining, and finally hand control to the next wave or the next
 * turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class ComboController : MonoBehaviour {
    public enum ComboStates { ComboWait, ComboRunning, ComboBreak, ComboFinishBlow, ComboEnd };
    /// <summary>
    /// Each combo hit adds 0.1 to the damage multiplier; the same value also serves as the polling
    /// interval, in seconds, of the wait coroutines.
    /// </summary>
    private const float COMBO_MULTIPLICATOR = 0.1f;

    protected ComboStateMachine<ComboStates> comboStateMachine;

    protected int _comboNumber = 0;
    public int comboNumber { get { return _comboNumber; } }

    /// <summary>
    /// Height, in the target body's local units, that the just and good percentages are scaled
    /// against; HEIGHTLIMIT is the top of the bad band drawn by ComboHeightFeedBack. Both are
    /// static, so every controller instance shares them.
    /// </summary>
    [HideInInspector]
    static public float Maxheight = 6f;
    static public float HEIGHTLIMIT = 6f;

    public int atknumber;

    public ComboHeightFeedBack comboHeightFeedBack;

    /// <summary>
    /// Pause in seconds after enemy visuals are reset and before ComboEndAnimationOver runs.
    /// </summary>
    public float waitAfterCombo = 0.4f;

    /// <summary>
    /// Band sizes as percentages of Maxheight; the bad share is whatever is left of 100.
    /// </summary>
    protected float justPercent;
    protected float goodPercent;
    protected float badPercent;
    protected float heightJustMiddle;
    /// <summary>
    /// Used only as min/max pairs; both bands start at heightJustMiddle, so the just band always
    /// lies inside the good band.
    /// </summary>
    protected RangeAttribute rangeJust;
    protected RangeAttribute rangeGood;
    /// <summary>
    /// Seconds taken off the elapsed timer for a hit of each grade, before being scaled by the
    /// attacker's ChargeAddTime and charge power; badTimingTime is 0 unless set in the inspector.
    /// </summary>
    public float goodTimingTime = 0.5f;
    public float justTimingTime = 1f;
    public float badTimingTime;

    public float justdTForceMult = 1f;
    public float goodTForceMult = 1f;
    public float badTForceMult = 1f;

    public DG.Tweening.Ease easeTypeUP;
    public DG.Tweening.Ease easeTypeDown;
    /// <summary>
    /// While set, the next hit is graded just regardless of height; OnStartComboWait sets it again
    /// for each new combo.
    /// </summary>
    public bool firstStrike = true;

    protected EntityBase _sender;
    /// <summary>
    /// Set in EndProcessing from the last enemy found dead, and chooses the longer pause before the
    /// next wave.
    /// </summary>
    private bool event_item_drop_flg = false;
    /// <summary>
    /// ComboInit must run before PlayerTap, Action or AtackCombo, because the machine's Action and
    /// PlayerTap use the current state without a null check; only its Update tolerates having no
    /// state yet.
    /// </summary>
    protected virtual void Awake() {
        comboStateMachine = new ComboStateMachine<ComboStates>();
        comboStateMachine.AddState(ComboStates.ComboWait, OnStartComboWait, null, null, OnPlayerTapWait);
        comboStateMachine.AddState(ComboStates.ComboRunning, OnStartComboRunning, OnActionComboRunning, OnUpdateComboRunning, OnPlayerTapComboRunning);
        comboStateMachine.AddState(ComboStates.ComboBreak, OnStartComboBreak, null, null, null);
        comboStateMachine.AddState(ComboStates.ComboFinishBlow, OnStartComboFinishBlow, null, null, null);
        comboStateMachine.AddState(ComboStates.ComboEnd, OnStartComboEnd, null, null, null);
    }

    protected void Update() {
        comboStateMachine.Update();
    }

    public ComboStates GetComboStates() {
        return comboStateMachine.CurrentState;
    }

    public void ComboInit() {
        comboStateMachine.ChangeState(ComboStates.ComboWait);
    }

    /// <summary>
    /// Acts only from ComboWait: the first tap switches the player turn to PlayCombo and starts the
    /// countdown, and later calls during the same combo do nothing.
    /// </summary>
    public void ComboFirstRunCheck() {
        if (comboStateMachine.CurrentState == ComboStates.ComboWait) {
            Singleton<PlayerTurnController>.Instance.ChangePlayerState(PlayerStates.PlayCombo);
            comboStateMachine.ChangeState(ComboStates.ComboRunning);
        }
    }
    
    public void PlayerTap() {
        comboStateMachine.PlayerTap();
    }

    public void Action() {
        comboStateMachine.Action();
    }

    /// <summary>
    /// Stores the attacker for OnActionComboRunning to read; outside ComboRunning the hit is
    /// dropped, since only that state has an action callback.
    /// </summary>
    public void AtackCombo(EntityBase sender) {
        _sender = sender;
        comboStateMachine.Action();
    }

    /// <summary>
    /// Attacks with the formation member at the current index, stores the action button's charge
    /// power on it (which OnActionComboRunning later reads through _sender), then moves the index
    /// on.
    /// </summary>
    protected virtual void PlayerTapAttack() {
        DeckGroupManager.Instance.formationController.orderedFormation[_idAttackingPlayer].entityBase.Attack();
        (DeckGroupManager.Instance.formationController.orderedFormation[_idAttackingPlayer].entityBase as PlayerEntity).chargePower = Singleton<ActionButton>.Instance.chargePower;
        IncrementIdAttackingPlayer();
    }

    public void ComboEnd() {
        comboStateMachine.ChangeState(ComboStates.ComboEnd);
    }


    void OnStartComboWait() {
        firstStrike = true;
    }

    void OnPlayerTapWait() {

    }



    /// <summary>
    /// _timer counts elapsed seconds upward from 0, so the time left is _timerMax minus _timer;
    /// AddTime and MinusTime shift it.
    /// </summary>
    protected float _timerMax = 4f;
    public float timerMax { get { return _timerMax; } }
    protected float _timer = 0f;
    public float timer { get { return _timer; } }
    /// <summary>
    /// Resets the count, timer, hit counter and attacker index, reads the target's starting bands,
    /// then switches the camera, background and both groups into battle positions.
    /// </summary>
    protected virtual void OnStartComboRunning() {
        Singleton<GameplayController>.Instance.DeactivatePauseButton();
        _comboNumber = 0;
        _timer = 0;
        atknumber = 0;
        _idAttackingPlayer = 0;
        Singleton<ComboUI>.Instance.Show();
        InitComboTimingValue();

        Singleton<BackgroundManager>.Instance.ChangeColor(Singleton<BackgroundManager>.Instance.colorDuringEffect);
        ChangeCameraYpositonOnTargetPosition();
        Singleton<CameraManager>.Instance.ZoomOut();
        EnemiesGroupManager.Instance.NotTargetEnemiesVisual();
        EnemiesGroupManager.Instance.MoveGroup(EnemiesGroupManager.Instance.battlePosition.transform.position, moveGroupSpeed, false);
        DeckGroupManager.Instance.MoveGroup(DeckGroupManager.Instance.battlePosition.transform.position, moveGroupSpeed, false);
        DeckGroupManager.Instance.target.comboAnimController.WaitState();
	}

    /// <summary>
    /// Target at formation index 0 or 1 lets the camera rise to 2; every other index caps it at 0.
    /// </summary>
    public void ChangeCameraYpositonOnTargetPosition() {
        if (EnemiesGroupManager.Instance.formationController.GetIndexPosition(DeckGroupManager.Instance.target) < 2) {
            Singleton<CameraManager>.Instance.maxYpositionCamera = 2;
        } else if (EnemiesGroupManager.Instance.formationController.GetIndexPosition(DeckGroupManager.Instance.target) == 3) {
            Singleton<CameraManager>.Instance.maxYpositionCamera = 0;
        } else {
            Singleton<CameraManager>.Instance.maxYpositionCamera = 0;
        }
    }

    /// <summary>
    /// Grades timing from the target's height before the hit knocks it again, applies damage with
    /// the count before this hit, then increments the count and shrinks the bands for the next hit.
    /// </summary>
    protected virtual void OnActionComboRunning() {
        EntityBase target = DeckGroupManager.Instance.target;
        ComboTimingType timingType = CheckComboTimingType();
        // The count has not been incremented yet, so the first hit of a combo shows no timing
        // label.
        if (comboNumber > 0) Singleton<ComboNumberUI>.Instance.ShowTiming(timingType);
        comboHeightFeedBack.Show();
        target.comboAnimController.Attacked(_sender.entityData.force * GetForceMultiplicator(timingType));
        
        target.ReceiveDamage(DamageFormula(target, _sender), _sender);

        Transform effect = Singleton<EffectPoolManager>.Instance.Spawn(_sender.effectSetData.atk_dmg, target.bodyController.transform.position);
        Singleton<BackgroundManager>.Instance.ShakeBackGround(ShakeType.regular);
        // Example: a good hit with goodTimingTime 0.5, ChargeAddTime 2 and chargePower 1.5 removes
        // 1.5 seconds from the elapsed timer. The attacker must be a PlayerEntity for the cast to
        // yield a value.
        AddTime(GetAddTiming(timingType) * _sender.entityData.ChargeAddTime*(_sender as PlayerEntity).chargePower);
        InCrementCombo();
        atknumber++;
        SetComboTimingValue();
    }

    /// <summary>
    /// Example: atk 100, element factor 1.5 and def 30 give 120; at combo 0 the multiplier is 1 ×
    /// 0.1 + 0.9 = 1.0, giving 120, and at combo 5 it is 1.5, giving 180.
    /// </summary>
    public int DamageFormula(EntityBase target, EntityBase sender) {
        float dmg = sender.atk * Singleton<BattleSystemManager>.Instance.GetEllementAttackFactor(sender.entityData.element, target.entityData.element)-target.def;
        dmg *= ((comboNumber + 1) * COMBO_MULTIPLICATOR)+0.9f;
        // Applied after the multiplier, so any hit whose defence outweighs the attack still deals
        // 1; the cast then truncates the fraction.
        dmg = Mathf.Max(1, dmg);
        return (int)dmg;
    }

    /// <summary>
    /// Starts the bands from the target's own just_h and good_h percentages.
    /// </summary>
    protected void InitComboTimingValue() {
        EntityData data = DeckGroupManager.Instance.target.entityData;
        justPercent = data.just_h;
        goodPercent = data.good_h;
        SetBadPercent();
        SetRange();
    }

    /// <summary>
    /// Each hit shrinks both bands geometrically: with justPercent 20 and justFactor 0.1, later
    /// hits see 18, then 16.2, while the bad share grows.
    /// </summary>
    protected void SetComboTimingValue() {
        EntityData data = DeckGroupManager.Instance.target.entityData;
        justPercent *= (1f-data.justFactor);
        goodPercent *= (1f-data.goodFactor);
        SetBadPercent();
        SetRange();
    }

    /// <summary>
    /// Example with Maxheight 6, just 20% and good 30%: the just band spans heightJustMiddle to
    /// +1.2 and the good band spans heightJustMiddle to +3.0, because the good height is stacked on
    /// the just height.
    /// </summary>
    public void SetRange() {
        float yjustscale = (justPercent) * Maxheight / 100f;
        rangeJust = new RangeAttribute(heightJustMiddle, heightJustMiddle + yjustscale);
        float yGoodScale = yjustscale + (goodPercent) * Maxheight / 100f;
        rangeGood = new RangeAttribute(heightJustMiddle, heightJustMiddle + yGoodScale);
    }

    protected void SetBadPercent() {
        badPercent = 100 - justPercent - goodPercent;
    }

    /// <summary>
    /// Uses the target body's local y: inside the just band gives just, inside only the good band
    /// gives good, and anything else gives bad. With the bands above and a base of 0, y 1.0 is
    /// just, y 2.5 is good and y 3.5 is bad.
    /// </summary>
    public ComboTimingType CheckComboTimingType() {
        if (firstStrike) {
            firstStrike = false;
            return ComboTimingType.just;
        }
        BodyController body = DeckGroupManager.Instance.target.bodyController;
        ComboTimingType comboTimingType = ComboTimingType.bad;
        float y = body.transform.localPosition.y;
        if (y >= rangeGood.min && y <= rangeGood.max) {
            comboTimingType = ComboTimingType.good;
            if (y >= rangeJust.min && y <= rangeJust.max) {
                comboTimingType = ComboTimingType.just;
            }
        }
        return comboTimingType;
    }

    /// <summary>
    /// The count is capped at 999, and the finish-blow gauge is shown against the formation
    /// leader's threshold.
    /// </summary>
    protected virtual void InCrementCombo() {
        _comboNumber++;
        _comboNumber = Mathf.Min(_comboNumber, 999);
        Singleton<ComboUI>.Instance.RefreshFinishBlowGauge(_comboNumber, DeckGroupManager.Instance.formationController.GetFormationLeader().GetCounterFinishBlow());
        Singleton<ComboNumberUI>.Instance.RefreshComboNumber(_comboNumber);
    }

    public float GetAddTiming(ComboTimingType comboTimingType) {
        switch (comboTimingType) {
            case ComboTimingType.just:
                return justTimingTime;
            case ComboTimingType.good:
                return goodTimingTime;
            default:
                return badTimingTime;
        }
    }

    protected float GetForceMultiplicator(ComboTimingType comboTimingType) {
        switch (comboTimingType) {
            case ComboTimingType.just:
                return justdTForceMult;
            case ComboTimingType.good:
                return goodTForceMult;
            default:
                return badTForceMult;
        }
    }

    protected float moveGroupSpeed = 0.1f;
    /// <summary>
    /// Once elapsed time reaches _timerMax (4 seconds by default) the combo breaks, but the gauge
    /// is still repositioned for this frame.
    /// </summary>
    protected virtual void OnUpdateComboRunning() {
        _timer += Time.deltaTime;
        RefreshUI();
        if((_timerMax - _timer) <=0f) {
            ComboBreak();
        }
        if(DeckGroupManager.Instance.target != null) {
            comboHeightFeedBack.Set(DeckGroupManager.Instance.target.transform, heightJustMiddle, rangeJust, rangeGood);
        }
    }

    /// <summary>
    /// Passes the seconds left and the fraction left; for example, 1 second elapsed of 4 gives 3
    /// and 0.75.
    /// </summary>
    protected virtual void RefreshUI() {
        Singleton<ComboUI>.Instance.RefreshTimeUI(_timerMax - _timer, (_timerMax - _timer) / _timerMax);
    }

    public void ResetComboNumber() {
        _comboNumber = 0;
        Singleton<ComboNumberUI>.Instance.RefreshComboNumber(_comboNumber);
    }

    public void ComboBreak() {
        comboStateMachine.ChangeState(ComboStates.ComboBreak);
    }

    protected void OnPlayerTapComboRunning() {
        PlayerTapAttack();
    }

    /// <summary>
    /// Wraps to 0 at the count of DeckGroupManager.entities while indexing orderedFormation, so
    /// attacks cycle through the formation in order.
    /// </summary>
    protected int _idAttackingPlayer = 0;
    protected void IncrementIdAttackingPlayer() {
        _idAttackingPlayer++;
        if (_idAttackingPlayer >= DeckGroupManager.Instance.entities.Count) {
            _idAttackingPlayer = 0;
        }
    }

    public int GetIdAttackingPlayer() {
        return _idAttackingPlayer;
    }

    /// <summary>
    /// Lowers the elapsed time, floored at 0, so the time left never exceeds _timerMax.
    /// </summary>
    public void AddTime(float time) {
        Singleton<AddTimeUI>.Instance.ShowAndAnim(time);
        _timer -= time;
        _timer = Mathf.Max(_timer, 0f);
    }

    /// <summary>
    /// Raises the elapsed time, capped at _timerMax; reaching the cap breaks the combo on the next
    /// running update.
    /// </summary>
    public void MinusTime(float time) {
        _timer += time;
     _timer = Mathf.Min(_timer, _timerMax);
}

    /// <summary>
    /// Stops and disables the action button so no more taps arrive, and records the combo length
    /// before the wind-down coroutine starts.
    /// </summary>
    protected void OnStartComboBreak() {
        Singleton<ComboUI>.Instance.Hide();
        comboHeightFeedBack.Hide();
        Singleton<ActionButton>.Instance.ForceStopRelease();
        Singleton<ActionButton>.Instance.DeactivateButton();
        Singleton<BattleDataMining>.Instance.AddCombo(comboNumber);
        // The coroutine is started by name, so renaming WaitEnememiesOnFloor without updating this
        // string stops the combo from ending.
        StartCoroutine("WaitEnememiesOnFloor");
    }

    /// <summary>
    /// Polls until every enemy's combo animation is in floor or die, then waits for allies to go
    /// idle, zooms in, returns both groups to their start positions, and decides between finish
    /// blow and end.
    /// </summary>
    protected IEnumerator WaitEnememiesOnFloor() {
        bool allOnFloor = false;
        while(!allOnFloor) {
            allOnFloor = true;
            foreach(EntityBase en in EnemiesGroupManager.Instance.entities) {
                if((en as EnemyEntity).comboAnimController.stateMachine.CurrentState != ComboAnimController.ComboAnimStates.floor && (en as EnemyEntity).comboAnimController.stateMachine.CurrentState != ComboAnimController.ComboAnimStates.die)
 {
                    allOnFloor = false;
                    break;
                }
            }
            // The wait runs even on the pass that finds all enemies down, so the check always
            // costs at least 0.1 seconds.
            yield return new WaitForSeconds(COMBO_MULTIPLICATOR);
        }
        yield return StartCoroutine("WaitAttackOver");
        Singleton<CameraManager>.Instance.ZoomIn();
        EnemiesGroupManager.Instance.MoveGroup(EnemiesGroupManager.Instance.startPosition, moveGroupSpeed, true);
        DeckGroupManager.Instance.MoveGroup(DeckGroupManager.Instance.startPosition, moveGroupSpeed, true);
        StartCoroutine(ComboBreakOverCoroutine());
    }

    /// <summary>
    /// Polls every 0.1 seconds until every deck entity reports Idle.
    /// </summary>
    protected virtual IEnumerator WaitAttackOver() {
        bool allIdle = false;
        while (!allIdle) {
            allIdle = true;
            foreach (EntityBase en in DeckGroupManager.Instance.entities) {
                if (en.GetState() != EntityBase.EntityState.Idle) {
                    allIdle = false;
                    break;
                }
            }
            yield return new WaitForSeconds(COMBO_MULTIPLICATOR);
        }
        yield return null;
    }


    protected virtual IEnumerator ComboBreakOverCoroutine() {
        Singleton<ComboNumberUI>.Instance.HideAnim();
        // A finish blow needs the combo to reach the formation leader's threshold and autobattle
        // to be off; otherwise the combo ends directly.
        if(comboNumber >= DeckGroupManager.Instance.formationController.GetFormationLeader().GetCounterFinishBlow() && !Singleton<ActionButton>.Instance.autobattle) {
            yield return new WaitForSeconds(moveGroupSpeed);
            comboStateMachine.ChangeState(ComboStates.ComboFinishBlow);
        }
        else {
            comboStateMachine.ChangeState(ComboStates.ComboEnd);
        }
        yield return null;
    }

    /// <summary>
    /// Counts the finish blow, has the leader perform it, and passes the leader to
    /// SongSkillController.
    /// </summary>
    protected void OnStartComboFinishBlow() {
        Singleton<BattleDataMining>.Instance.AddFinishBlow();

        DeckGroupManager.Instance.formationController.GetFormationLeader().FinishBlow();
        Singleton<SongSkillController>.Instance.SetFinishBlowFactor(DeckGroupManager.Instance.formationController.GetFormationLeader());
    }

    /// <summary>
    /// The pause button comes back at once, while EndProcessing is still running its delays.
    /// </summary>
    protected void OnStartComboEnd() {
        StartCoroutine("EndProcessing");
        Singleton<GameplayController>.Instance.ActivatePauseButton();
    }
    protected IEnumerator EndProcessing() {
       // The heart drop check runs only if at least one hit landed during this combo.
       if (atknumber != 0) { (DeckGroupManager.Instance.target as EnemyEntity).DropHeartCheck(); };
        yield return new WaitForSeconds(0.3f);
        event_item_drop_flg = false;
        // Iterates a snapshot, so changes to the group's list during the waits do not affect this
        // loop; each dead enemy adds a timeBetweenDie pause.
        List<EntityBase> enemies = new List<EntityBase>(EnemiesGroupManager.Instance.entities);
        foreach (EntityBase en in enemies) {
            if (en.VerifDie()) {
                // Overwritten by every dead enemy, so only the last one found decides the flag.
                event_item_drop_flg = en.entityData.IsEventItemDrop;
                yield return new WaitForSeconds(Singleton<GameplayController>.Instance.timeBetweenDie);
            }
        }
        Singleton<BackgroundManager>.Instance.ChangeColor(Singleton<BackgroundManager>.Instance.GetColorRegularBackground());
        EnemiesGroupManager.Instance.ResetVisualAll();
        yield return new WaitForSeconds(waitAfterCombo);
        StartCoroutine("ComboEndAnimationOver");
    }

    /// <summary>
    /// Clears the count and spends one group turn; a defeated group moves on to the next wave, and
    /// otherwise the turn passes on.
    /// </summary>
    protected virtual IEnumerator ComboEndAnimationOver() {
        _comboNumber = 0;
        DeckGroupManager.Instance.DecrementGroupTurn();
        if (EnemiesGroupManager.Instance.IsGroupDead()) {
               // Polls every 0.01 seconds until the whole group reports killed, then waits 2
               // seconds if an event item dropped, or 0.5 seconds if not.
               while(!EnemiesGroupManager.Instance.IsGroupAllKilled()) {
                    yield return new WaitForSeconds(0.01f);
                }
                if (event_item_drop_flg)
                {
                    yield return new WaitForSeconds(2f);
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                }
                Singleton<WaveController>.Instance.NextWave();
        }
        else {
            Singleton<TurnManager>.Instance.TurnOver();
        }
    }
    /// <summary>
    /// Raises the count without the 999 cap or any UI refresh.
    /// </summary>
    public void DebugAddCombo() {
        _comboNumber++;
    }
}
