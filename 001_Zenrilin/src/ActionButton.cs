/*
 * A hold-to-charge attack button for the player's turn. Awake hooks PlayerTurnController's wait
 * and combo events so the button is enabled only while the player may act. ActionPress starts
 * timing, but only during TurnStates.PlayerTurn, and it reads the attacking player's MaxChargeTime
 * into the charge thresholds. Update then adds the held time each frame and moves through three
 * charge bands, swapping a pooled effect and the charge sound and keeping the effect on the
 * attacker. ActionReleased hands the turn action to TurnManager and clears the effect, while the
 * AutoBattle coroutine presses and releases at random intervals.
 */
using UnityEngine;
using System.Collections;

public class ActionButton : Singleton<ActionButton>
{
    /// <summary>
    /// Seconds held since the last accepted press; reset to 0 in ActionPress.
    /// </summary>
    private float _timeSpend;
    public float timeSpend
    {
        get { return _timeSpend; }
    }
    private bool _isPressed;
    private float _startPressedTime;
    public bool debug;

    public Color deactivateColor;

    public UISprite[] sprites;

    // Battle effect
    Transform _currentEffect;
    string _currentEffectName;

    /// <summary>
    /// Charge band reached while held, 1 to 3; reset to 1 on press and left unchanged on release.
    /// </summary>
    private int _chargePower;
    public int chargePower
    {
        get { return _chargePower; }
    }

    [HideInInspector]
    public bool autobattle;
    /// <summary>
    /// Random range in seconds that AutoBattle holds the button, followed by the release range it
    /// waits before the next press.
    /// </summary>
    public float pressRangeMin;
    public float pressRangeMax;
    public float releaseRangeMin;
    public float releaseRangeMax;

    void Awake()
    {
        sprites = GetComponentsInChildren<UISprite>();

        // Uses the PlayerTurnController singleton, so that instance must be reachable during this
        // Awake.
        Singleton<PlayerTurnController>.Instance.OnPlayerWaitStop += HandleOnPlayerWaitStop;
        Singleton<PlayerTurnController>.Instance.OnPlayerWaitStart += HandleOnPlayerWaitStart;
        Singleton<PlayerTurnController>.Instance.OnPlayerComboStop += DeactivateButton;

        // The button starts disabled and stays so until a wait-start event arrives.
        DeactivateButton();
    }

    void HandleOnPlayerWaitStart()
    {
        ActivateButton();
    }

    void HandleOnPlayerWaitStop()
    {
        // The button stays enabled when the player moves on to PlayCombo; in that case the
        // combo-stop handler hooked in Awake disables it later.
        if (Singleton<PlayerTurnController>.Instance.GetNextState() != PlayerStates.PlayCombo)
        {
            DeactivateButton();
        }
    }

    public void ActionPress()
    {
        // A press outside the player turn leaves _isPressed false, so the matching release is
        // ignored as well.
        if (Singleton<TurnManager>.Instance.stateMachine.CurrentState != TurnStates.PlayerTurn)
        {
            return;
        }
        // Thresholds are refreshed before timing starts so that they follow the current attacker.
        SetChargeTime();
        Singleton<PlayerTurnController>.Instance.comboController.ComboFirstRunCheck();
        _timeSpend = 0;
        _chargePower = 1;
        _startPressedTime = Time.time;
        _isPressed = true;
        sprites[0].spriteName = "attack_btn_on";

        Singleton<SoundController>.Instance.SetGameVariable(SoundConst.GameVariable.BattleEffect_ChargeShot, 0);
    }

    public void ActionReleased()
    {
        if (!_isPressed)
        {
            return;
        }
        _isPressed = false;
        Singleton<TurnManager>.Instance.PlayerTurnAction();        
        
        EraseChargeEffect();
        sprites[0].spriteName = "attack_btn_off";

        Singleton<SoundController>.Instance.Effect.Stop_Battle(SoundConst.SoundEffectDetail_Battle.ChargeShot);
    }

    /// <summary>
    /// Same cleanup as ActionReleased, but it does not call TurnManager.PlayerTurnAction.
    /// </summary>
    public void ForceStopRelease()
    {
        _isPressed = false;
        EraseChargeEffect();
        sprites[0].spriteName = "attack_btn_off";

        Singleton<SoundController>.Instance.Effect.Stop_Battle(SoundConst.SoundEffectDetail_Battle.ChargeShot);
    }

    /// <summary>
    /// These defaults are overwritten by SetChargeTime on every accepted press.
    /// </summary>
    public float timeCharge1 = 0.1f;
    public float timeCharge2 = 0.5f;
    public float timeCharge3 = 0.8f;

    public void Update()
    {
        if (_isPressed)
        {
            // Calculation
            _timeSpend += Time.deltaTime;
            if (debug)
            {
                Debug.Log("time spend" + _timeSpend);
            }
            // Example with MaxChargeTime 1.2 (band limits 0.6 and 1.2): held 0.3 s gives power 1,
            // 0.9 s gives 2, 1.5 s gives 3. A time exactly on a limit, or under 0.1 s, matches no
            // band that frame.
            if (_timeSpend > 0.1f && _timeSpend < timeCharge2)
            {
                Singleton<SoundController>.Instance.SetGameVariable(SoundConst.GameVariable.BattleEffect_ChargeShot, 0);

                Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.ChargeShot, false);

                addChageEffect(EffectPoolManager.effCharge1);
                _chargePower = 1;
            }
            else if (_timeSpend > timeCharge2 && _timeSpend < timeCharge3)
            {
                // ゲーム変数が１だった場合音が止まらないことを修正
                float value = Singleton<SoundController>.Instance.GetGameVariable(SoundConst.GameVariable.BattleEffect_ChargeShot);
                // The stop only happens on the first frame in this band, while the variable still
                // holds 0; after that the variable reads 0.5 and the sound is not stopped again.
                if (value <= 0.0f) {
                    Singleton<SoundController>.Instance.Effect.Stop_Battle(SoundConst.SoundEffectDetail_Battle.ChargeShot);
                }

                Singleton<SoundController>.Instance.SetGameVariable(SoundConst.GameVariable.BattleEffect_ChargeShot, 0.5f);
                Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.ChargeShot, false);

                addChageEffect(EffectPoolManager.effCharge2);
                _chargePower = 2;
            }
            else if (_timeSpend > timeCharge3)
            {
                float value = Singleton<SoundController>.Instance.GetGameVariable(SoundConst.GameVariable.BattleEffect_ChargeShot);
                // The stop happens on entering from a lower band (variable 0 or 0.5); afterwards
                // it reads 1.0 and the stop is skipped.
                if (value <= 0.5f) {
                    Singleton<SoundController>.Instance.Effect.Stop_Battle(SoundConst.SoundEffectDetail_Battle.ChargeShot);
                }

                Singleton<SoundController>.Instance.SetGameVariable(SoundConst.GameVariable.BattleEffect_ChargeShot, 1.0f);
                Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.ChargeShot, false);

                addChageEffect(EffectPoolManager.effCharge3);
                _chargePower = 3;
            }

            // Keeps the effect on the attacking player's position every frame while the button is
            // held.
            if (_currentEffect != null)
            {
                _currentEffect.transform.position = DeckGroupManager.Instance.formationController.orderedFormation[Singleton<PlayerTurnController>.Instance.comboController.GetIdAttackingPlayer()].entityBase.transform.position;
            }
        }
    }

    /// <summary>
    /// The early return means each band's effect is spawned once; on a band change the old effect
    /// is despawned before the new one spawns at the attacker.
    /// </summary>
    void addChageEffect(string nameEffect)
    {
        if (nameEffect == _currentEffectName)
        {
            return;
        }
        _currentEffectName = nameEffect;
        if (_currentEffect != null)
        {
            EffectPoolManager.Instance.spawnPool.Despawn(_currentEffect);
        }
        Vector3 positionEffect = DeckGroupManager.Instance.formationController.orderedFormation[Singleton<PlayerTurnController>.Instance.comboController.GetIdAttackingPlayer()].entityBase.transform.position;
        _currentEffect = EffectPoolManager.Instance.Spawn(nameEffect, positionEffect);
    }

    void SetChargeTime()
    {
        float chargeTime = DeckGroupManager.Instance.formationController.orderedFormation[Singleton<PlayerTurnController>.Instance.comboController.GetIdAttackingPlayer()].entityBase.entityData.MaxChargeTime;
        // Example: MaxChargeTime 1.2 gives 0.4, 0.6 and 1.2.
        timeCharge1 = chargeTime / 3f;
        timeCharge2 = chargeTime / 2f;
        timeCharge3 = chargeTime;
    }

    void EraseChargeEffect()
    {
        // The check uses the name, and both fields are cleared so that the next addChageEffect
        // spawns a fresh effect.
        if (_currentEffectName != null)
        {
            EffectPoolManager.Instance.spawnPool.Despawn(_currentEffect);
            _currentEffectName = null;
            _currentEffect = null;
        }
    }

    public void ActivateButton()
    {
        // The collider gates input and is also the AutoBattle loop condition.
        collider.enabled = true;

        foreach (var item in sprites)
        {
            item.color = Color.white;
        }
    }

    public void DeactivateButton()
    {
        collider.enabled = false;
        foreach (var item in sprites)
        {
            item.color = deactivateColor;
        }
    }

    public void StartAutoBattle()
    {
        // Stopping first keeps at most one AutoBattle running; these string-based calls depend on
        // the method name.
        StopCoroutine("AutoBattle");
        StartCoroutine("AutoBattle");
    }

    public void ForceStopAutoBattle()
    {
        StopCoroutine("AutoBattle");
    }

    IEnumerator AutoBattle()
    {
        // The condition is only checked after a full press and release cycle, so disabling the
        // button ends the loop at its next check.
        while (collider.enabled)
        {
            ActionPress();
            yield return new WaitForSeconds(Random.Range(pressRangeMin, pressRangeMax));
            ActionReleased();
            yield return new WaitForSeconds(Random.Range(releaseRangeMin, releaseRangeMax));
        }
    }

    public void Hide()
    {
        // Hide and Show touch only the first sprite; Show re-enables the collider without
        // restoring the sprite colors.
        sprites[0].enabled = false;
        collider.enabled = false;
    }

    public void Show()
    {
        sprites[0].enabled = true;
        collider.enabled = true;
    }
}
