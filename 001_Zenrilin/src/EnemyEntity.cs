/*
 * Runs an enemy in battle on top of EntityBase. It drives a separate HP gauge and turn counter,
 * and uses HP-percent and chance-based rules to pick a skill or a plain attack. Death is followed
 * by a timed chain of Invoke calls that spawn drop effects for characters, milk, event items and
 * hearts, and each of those chains ends by deactivating the enemy. On waves whose WaveType is not
 * 0, an aura effect follows the enemy. It is shown or hidden through PlayerTurnController events.
 * SetEnemyHpGauge must run before the gauge-touching overrides and before Update once initialized,
 * since _enemyHpGauge is only assigned there.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class EnemyEntity : EntityBase
{
    EnemyHpGauge _enemyHpGauge;
    /// <summary>
    /// Toggled by the camera zoom start and end events subscribed in Awake.
    /// </summary>
    bool dynamicRepoGauge;
    public float yGauge;
    Vector3 positionEnd;
    public Transform auraEffect;

    // 敵固定時間
    float dropMiddleTime = 1.01f;
    /// <summary>
    /// Seconds an event-item drop stays before the enemy is deactivated in EventDropEndEffect.
    /// </summary>
    float dropEventTime = 2.00f;
    /// <summary>
    /// Seconds between launching a drop projectile and spawning its end effect and deactivating the
    /// enemy.
    /// </summary>
    float dropEndTime = 0.2f;

    protected override void Awake()
    {
        base.Awake();
        Singleton<CameraManager>.Instance.OnZoomStart +=HandleOnZoomStart;
        Singleton<CameraManager>.Instance.OnZoomEnd += HandleOnZoomEnd;
       
    }

    public override void Init(int layer, GroupController groupController, EntityData entityData, EntityType entityType)
    {
        base.Init(layer, groupController, entityData, entityType);

        // Preloads the event item texture when an event bundle name is set, so it is cached before
        // DropToeffectEvent asks for it.
        if (!string.IsNullOrEmpty(entityData.EventItemBundleName))
        {
            EventImagePreLoad(entityData.EventItemBundleName);
        }
        // Clears any aura left from a previous use before subscribing to boss-wave events and
        // trying to show a new one.
        ResetAura();
        SetBossAura();
        ShowAura();
    }

    private void EventImagePreLoad(string image_name)
    {
        // The loaded texture is not kept here; both callbacks only log, so this call just warms
        // the asset cache.
        ExtensionMethodsForCoutines.StartCoroutine(Singleton<SystemManager>.Instance.gameObject, AssetBundleResourceLoader.ResourceLoadFromCache<Texture>(image_name,
        (string succeeded, Texture tex) =>
        {
            Debug.Log("Load Success");
            return;
        },

        (string failed, string reason) =>
        {
            Debug.LogError(failed + ":" + reason + " AsssetBundleError Full " + image_name);
            return;
        }, false));
    }

    public void SetEnemyHpGauge(EnemyHpGauge enemyHpGauge)
    {
        _enemyHpGauge = enemyHpGauge;
        // Places the gauge yGauge units above the enemy and starts it full with no damage shown.
        _enemyHpGauge.Setposition(transform.position + new Vector3(0, yGauge, 0));
        _enemyHpGauge.RefreshRealTimeHpGauge(1f, 1f, 0);
        _enemyHpGauge.SetFrameElement(_entityData.element);
    }

    public EnemyHpGauge GetEnemyHpGauge()
    {
        return _enemyHpGauge;
    }

    public override void Attack()
    {
        if (_entityData.has_voice)
            Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Battle_Attack, _entityData.character_id);
        base.Attack();
    }

    public override void UseSkill()
    {
        // Does nothing when there is no AI table or skill_use_index points past its end.
        if (entityData.enemyAi == null)
            return;
        if (entityData.skill_use_index >= entityData.enemyAi.Length)
            return;
        Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Battle_Skill, entityData.character_id);
        Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.SkillCutIn);
        Singleton<BattleDataMining>.Instance.AddSkillCount();
        Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Remove<SkillVerificationPanelManagerUI>(2);
        // Uses the skill ids of the AI entry that Ai or DebugUseSkill selected through
        // skill_use_index.
        UseSkillChange(entityData.enemyAi[entityData.skill_use_index].enemy_skill_ids);
        _mySkill.PlaySkillAnimation();


        // Using a skill restarts the countdown, then the gauge is refreshed with animation.
        TurnCounterReset();
        RefreshTurnCounter(true);
    }

    public void DebugUseSkill(int index)
    {
        entityData.skill_use_index = index;
        UseSkill();        
    }


    public override void FirstAttackSkill()
    {
        if (entityData.enemyAi == null)
            return;
        if (entityData.skill_use_index >= entityData.enemyAi.Length)
            return;
        //Gameによれば　Enemyは一つのみ使用のため、先頭を実行する。
        var ids = entityData.enemyAi.Select((x, index) => new { trigger_type = x.trigger_type, index = index }).Where(x => x.trigger_type == 1).Select(index => index).ToArray();
            
        Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Battle_Skill, entityData.character_id);
        Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.SkillCutIn);
        Singleton<BattleDataMining>.Instance.AddSkillCount();
        Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Remove<SkillVerificationPanelManagerUI>(2);
        UseSkillChange(entityData.enemyAi[ids[0].index].enemy_skill_ids);
        _mySkill.PlaySkillAnimation();
    }

    public override void TurnAffectedBySkill()
    {
        // Only counts down while a buff or debuff is active. Example: effect_turn 2 becomes 1,
        // then 0, and on the next turn both types are cleared to -1.
        if (buff_type != -1 || debuff_type != -1)
        {
            if (effect_turn > 0)
            {
                effect_turn = effect_turn - 1;   
                Debug.Log("this.effect_trun＝" + effect_turn);
            }
            else
            {
                buff_type = -1;
                debuff_type = -1;
            }
        }
    }

    public override void AtkDammage()
    {
        Singleton<SoundController>.Instance.Effect.Play_Effect(effectSetData.se_start);
        // Damage is attack times the element factor between this enemy and the player formation
        // leader, truncated to an int. Example: atk 100 with factor 1.5 gives 150.
        int damage = (int)(entityData.atk * Singleton<BattleSystemManager>.Instance.GetEllementAttackFactor(entityData.element, DeckGroupManager.Instance.formationController.GetFormationLeader().entityData.element));//エレメント計算
        // A tiny factor that truncates to 0 still deals 1 damage.
        damage = Mathf.Max(damage, 1);

        DeckGroupManager.Instance.Damage(damage);
        Singleton<BackgroundManager>.Instance.ShakeBackGround(ShakeType.regular);
        _myGroupController.target.entityAnimController.Dmg();
        Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Battle_Damaged, _myGroupController.target.entityData.character_id);
        var effect = Singleton<EffectPoolManager>.Instance.Spawn(effectSetData.atk_dmg, _myGroupController.target.transform.position);

        Singleton<GameplayController>.Instance.floatingTextManagerDamage.SpawnFloatingText(damage.ToString(), _myGroupController.target.transform.position + new Vector3(0, 1, 0));
    }

    protected override void ChangeSortingLayerOnAttack()
    {
        // Moves the sprite to a dedicated sorting layer while attacking so it draws over other
        // enemies.
        _bodyController.characterSpriteManager.ChangeSortinglayer("Enemy5");
    }
    
    public override void TurnDecrement()
    {
        base.TurnDecrement();
        // The gauge's turn display animates on each decrement.
        _enemyHpGauge.RefreshCountTurn(_turnCounter, true);
    }

    public override void RefreshTurnCounter(bool anim)
    {
        _enemyHpGauge.RefreshCountTurn(_turnCounter, anim);
    }

    public override void TurnCounterReset()
    {
        base.TurnCounterReset();
        RefreshTurnCounter(false);
    }

    public override void ReceiveDamage(int amount, EntityBase from)
    {
        if (_entityData.has_voice)
            Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Battle_Damaged, _entityData.character_id);

        Singleton<BattleDataMining>.Instance.AddDamege(amount);
        base.ReceiveDamage(amount, from);
        // Updates the gauge from the hp that base.ReceiveDamage left, then reports the enemy to
        // the deck manager once hp reaches exactly 0.
        _enemyHpGauge.RefreshRealTimeHpGauge(hpmax, hp, amount);
        if (hp == 0)
        {
            DeckGroupManager.Instance.EnemyHpBecame0(this);
        }     
    }

    public override void ReceiveHeal(int amount, EntityBase from)
    {
        // The floating heal number uses the amount as received, before it is raised to at least 1.
        Singleton<GameplayController>.Instance.floatingTextManagerEnemyHeal.SpawnFloatingText(amount.ToString(), from.startPosition + new Vector3(0, 1, 0));
        amount = Mathf.Max(amount, 1);
        // Hp is capped at hpmax after adding the heal; for example, hp 90 of 100 healed by 30
        // becomes 100.
        hp += amount;
        if (hp > hpmax)
        {
            hp = hpmax;
        }
        hp = Math.Max(hp, 0);
        _enemyHpGauge.RefreshRealTimeHpGauge(hpmax, hp, amount);
	}

    public override void Die()
    {
        // Order matters: the gauge and aura are hidden here, and Kill runs 0.4 seconds later to
        // remove the entity and start the drop chain.
        dead = true;
        Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.EnemyDefeat);
        _enemyHpGauge.HideGaugeDie();
        base.Die();
        HideAura();
        Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDieEnemy, transform.position);
        shadow.gameObject.SetActive(false);
        Invoke("Kill", 0.4f);
    }

    public void Kill()
    {
        // Removes the enemy from its group and hides only the body; the entity object stays active
        // until the drop chain calls Destroy.
        Singleton<BattleDataMining>.Instance.AddBreakMonsterCount();
        _myGroupController.RemoveEntityFromGroup(this);
        _bodyController.gameObject.SetActive(false);
        Invoke("CheckItemDrop", 0.02f);
        // Experience is added at kill time, separately from milk, which CheckItemDrop adds.
        Singleton<GameplayController>.Instance.AddXp(_entityData.Exp);
    }

    public override void Destroy()
    {
        // Deactivates instead of destroying the object.
        gameObject.SetActive(false);
    }

    void HandleOnZoomEnd()
    {
        dynamicRepoGauge = false;
    }
    void HandleOnZoomStart()
    {
        dynamicRepoGauge = true;
    }

    protected override void Update()
    {
        base.Update();
        AuraPosition();
        // The gauge follows the enemy except while it is attacking or returning to its start
        // position.
        if (initialized && _stateMachine.CurrentState != EntityState.Attack && _stateMachine.CurrentState != EntityState.ReturnToStart)
        {
            _enemyHpGauge.Setposition(transform.position + new Vector3(0, yGauge, 0));
        }
    }

    public override void InitTurn()
    {
        // Random.Range with ints excludes the upper bound, so +1 makes turnMax reachable. Example:
        // turnMin 2 and turnMax 4 give 2, 3 or 4.
        _maxTurnCounter = UnityEngine.Random.Range(entityData.turnMin, entityData.turnMax + 1);
        _turnCounter = _maxTurnCounter;
    }

    public override void OnCompleteReturnToStartPosition()
    {
        base.OnCompleteReturnToStartPosition();
        // A counter that reached 0 during the attack is restarted once the enemy is back in place.
        if (turnCounter == 0)
        {
            TurnCounterReset();
        }
    }

    /// <summary>
    /// At most one of three branches runs: a character drop, a bonus milk drop, or neither. The
    /// first two end in DropEndEffect through a delayed projectile. The third adds milk and
    /// deactivates at once. An event item drop is scheduled on top of that, delayed by
    /// dropMiddleTime when a character or milk drop is also running.
    /// </summary>
    protected override void CheckItemDrop()
    {
        bool isCharacterAndMilkDrop = false;
        if (_entityData.IsCharacterDrop) // 敵撃破時にキャラがドロップしたかどうか
        {
            isCharacterAndMilkDrop = true;

            // 撃破時にキャラドロップである場合 
            Transform dropobj = Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropChara, transform.position);
            dropobj.GetComponent<CharaDropEffect>().SetRarity(_entityData.DropCharacterRarity);
            Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.DropCharacter);

            // 撃破時にキャラドロップである場合ミルクを加算
            Singleton<GameplayController>.Instance.AddMilk((int)_entityData.GrowthPoint);

            Invoke("DropToUIeffectChara", dropMiddleTime);
        }
        else if (_entityData.IsBonusGrowthPointDrop) // 撃破時にキャラはドロップしないがミルクはドロップしたかどうか
        {
            isCharacterAndMilkDrop = true;

            // 撃破時にミルクドロップしている場合 
            Transform dropobj = Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropPoint, transform.position);
            Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.DropGrowth);

            Invoke("DropToUIeffectMilk", dropMiddleTime);
        }
        else
        {
            Singleton<GameplayController>.Instance.AddMilk((int)_entityData.GrowthPoint);
            Destroy();
        }
        if (_entityData.IsEventItemDrop)// 敵撃破時にイベントポイントをドロップしたかどうか
        {
            if (!isCharacterAndMilkDrop) // キャラもしくはミルクがドロップしていない場合
            {
                Invoke("DropToeffectEvent", 0.0f);
            }
            else // キャラもしくはミルクがドロップしている場合はUI到着後に発生
            {
                Invoke("DropToeffectEvent", dropMiddleTime);
            }
        }
    }

    void DropToUIeffectChara()
    {
        Transform dropMiddleobj = Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropMiddle, transform.position);

        // Converts the header label's UI-camera position to screen space and back into deck-camera
        // world space, so the projectile flies to where the label appears on screen.
        positionEnd = Singleton<CameraManager>.Instance.deckCamera.ScreenToWorldPoint(Singleton<CameraManager>.Instance.UICamera.WorldToScreenPoint(Singleton<HeaderUI>.Instance.dropLabel.transform.position));
        ProjectileDropEffect dropMiddleEffect = dropMiddleobj.GetComponent<ProjectileDropEffect>();
        dropMiddleEffect.LunchToPosition(positionEnd, DropType.Character, _entityData.DropCharacterRarity);

        Invoke("DropEndEffect", dropEndTime);
    }

    void DropToUIeffectMilk()
    {
        Transform dropMiddleobj = Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropMiddle, transform.position);
        
        positionEnd = Singleton<CameraManager>.Instance.deckCamera.ScreenToWorldPoint(Singleton<CameraManager>.Instance.UICamera.WorldToScreenPoint(Singleton<HeaderUI>.Instance.milkLabel.transform.position));
        ProjectileDropEffect dropMiddleEffect = dropMiddleobj.GetComponent<ProjectileDropEffect>();
        // The milk projectile carries base plus bonus growth points as its displayed amount.
        dropMiddleEffect.LunchToPosition(positionEnd, DropType.Milk, (int)(_entityData.GrowthPoint + _entityData.BonusGrowthPoint));

        Invoke("DropEndEffect", dropEndTime);
    }

    void DropToeffectEvent()
    {
        // Shows the event-drop effect using the preloaded texture from EventItemBundleName at the
        // enemy's position.
        Singleton<EffectPoolManager>.Instance.ChangeTexture(EffectPoolManager.effDropEvent, _entityData.EventItemBundleName, transform.position);

        Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.DropEventItem);
        Invoke("DropToUeffectEvent", 0);

    }

    void DropToUeffectEvent()
    {
        Singleton<GameplayController>.Instance.floatingTextManagerEventPoint.SpawnFloatingText(_entityData.EventItemNum.ToString(), transform.position + new Vector3(0, 1, 0));

        Invoke("EventDropEndEffect", dropEventTime);
    }

    void EventDropEndEffect()
    {
        Destroy();
    }

    
    void DropEndEffect()
    {

        Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropEnd, positionEnd);
        Destroy();  
    }

    /// <summary>
    /// 敵撃破時に回復の実を落とすかどうか
    /// </summary>
    public void DropHeartCheck()
    {
        // Range with ints gives 0 to 10000 inclusive, and a drop happens when the roll is at most
        // HeartDropRate. Example: rate 2500 drops on 2501 of 10001 values.
        int rand = UnityEngine.Random.Range(0, 10001);
        if (rand > entityData.HeartDropRate)
        {
            return;
        }
        Singleton<SoundController>.Instance.Effect.Play_Battle(SoundConst.SoundEffectDetail_Battle.DropHeal);
        Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropHeart, transform.position);
        // After 0.92 seconds the heart flies toward the footer target, then heals on arrival 0.41
        // seconds later.
        Invoke("DropToUIeffectHeart", 0.92f);
    }

    void DropToUIeffectHeart()
    {
        var dropMiddlePos = Singleton<CameraManager>.Instance.UICamera.WorldToScreenPoint(Singleton<FooterUI>.Instance.DropHeartEndEffectPos.transform.position);
        // 3d座標に変換
        positionEnd = Singleton<CameraManager>.Instance.deckCamera.ScreenToWorldPoint(dropMiddlePos);

        Transform dropMiddleobj = Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropHeartMiddle, transform.position);
        ProjectileDropEffect dropMiddleEffect = dropMiddleobj.GetComponent<ProjectileDropEffect>();
        dropMiddleEffect.LunchToPosition(positionEnd, DropType.Heart, 0);

        Invoke("DropEndEffectHeart", 0.41f);
    }

    void DropEndEffectHeart()
    {
        Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropHeartEnd, positionEnd);
        // The heal is applied only when the heart reaches the footer, after both delays.
        DeckGroupManager.Instance.DropHeartHeal();
    }

    // AI
    public override bool Ai()
    {
        // With no AI table the enemy always does a normal attack; the return value tells the
        // caller whether a skill was used.
        if (entityData.enemyAi == null)
        {
            Attack();
            return false;
        }

        float hpCount = (float)(hp);
        float hpmaxCount = (float)(hpmax);
        // Example: hp 300 of 1000 gives hpPer 30.
        float hpPer = (hpCount / hpmaxCount) * 100.0f;
        List<int> actionPlayerNumber = new List<int>();

        for (int i = 0; i < entityData.enemyAi.Length; i++)
        {
            // An entry qualifies when it is of trigger_type 0, has an end bound of at least 0, and
            // hpPer lies in (end, start]. Example: start 50 and end 20 matches at 30 but not at 20
            // or 51.
            if (entityData.enemyAi[i].trigger_type == 0 && entityData.enemyAi[i].enemy_hp_percent_end > -1 && hpPer <= entityData.enemyAi[i].enemy_hp_percent  &&  hpPer > entityData.enemyAi[i].enemy_hp_percent_end)
                {
                    actionPlayerNumber.Add(i);
                }
        }
        // Qualifying entries are tried in table order, each with its own roll of 1 to 100 against
        // enemy_trigger_percentage; the first success is used. If none succeeds, the enemy makes a
        // normal attack.
        foreach (int id in actionPlayerNumber)
        {
            int randomNumber = UnityEngine.Random.Range(1, 101);
            if (randomNumber <= entityData.enemyAi[id].enemy_trigger_percentage)
            {
                entityData.skill_use_index = id;
                UseSkill();
                return true;
            }
            
        }
        Attack();
        return false;
    }




    //初回ボス要素の追可
    void SetBossAura()
    {
        // Non-zero WaveType waves subscribe to the player-turn events that drive the aura; normal
        // waves get no aura.
        if (Singleton<BattleSystemManager>.Instance.waveInfo[Singleton<WaveController>.Instance.GetCurrentWave()].WaveType != 0)
        {
            Singleton<PlayerTurnController>.Instance.OnPlayerWaitStart += HandleOnPlayerWaitStart;
            Singleton<PlayerTurnController>.Instance.OnPlayerWaitStop += HandleOnPlayerWaitStop;
            Singleton<PlayerTurnController>.Instance.OnPlayerComboStop += HandleOnPlayerComboStop;
        }
    }

    void ShowAura()
    {
        if (Singleton<BattleSystemManager>.Instance.waveInfo[Singleton<WaveController>.Instance.GetCurrentWave()].WaveType == 0)
        {
            return;
        }
        // No aura for a defeated enemy or when one is already spawned, so repeated events don't
        // stack effects.
        if (this.hp == 0 || auraEffect != null)
        {
            return;
        }
        var effectName = EffectPoolManager.effaura1;
        // Enemies with body_type 3 get the second aura effect.
        if (entityData.body_type == 3)
        {
            effectName = EffectPoolManager.effaura2;
        }
        auraEffect = Singleton<EffectPoolManager>.Instance.Spawn(effectName, Vector3.zero);
        auraEffect.transform.position = transform.position;
    }
    void AuraPosition()
    {
        if (auraEffect == null)
        {
            return;
        }
        auraEffect.position = transform.position;
    }
    void HideAura()
    {
        if (auraEffect == null)
        {
            return;
        }
        // Returns the aura to the pool and clears the field so ShowAura can spawn a new one later.
        Singleton<EffectPoolManager>.Instance.spawnPool.Despawn(auraEffect);
        auraEffect = null;
    }
    void ResetAura()
    {
        HideAura();
    }
    void HandleOnPlayerWaitStart()
    {
        ShowAura();
    }

    void HandleOnPlayerWaitStop()
    {
        HideAura();
    }

    void HandleOnPlayerComboStop()
    {
        ShowAura();
    }

}
