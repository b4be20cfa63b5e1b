/*
 * Wraps an entity's Animator with named trigger methods and forwards attack timing points back to
 * the parent EntityBase. Each trigger method clears a pending Idle trigger first so it cannot fire
 * straight after the new state. The isAttackFinishBlow flag, set by Atk or FinishBlow, routes the
 * later strike and end callbacks to the normal attack or the finishing blow. The effect methods
 * spawn pooled effects and sounds from the entity's effect and finish-blow data.
 */
using UnityEngine;

public class EntityAnimController : MonoBehaviour 
{
    private EntityBase _entityBase;
    private Animator _animator;

    bool isAttackFinishBlow = false;

	void Start()
    {
        // The owning entity is found on this object or a parent, so the animator may sit deeper in
        // the hierarchy.
        _entityBase = GetComponentInParent<EntityBase>();

        _animator = GetComponent<Animator>();
    }

    public void Idle()
    {
        // Clears a pending damage trigger too, so returning to idle is not undone by a queued hit
        // reaction.
        _animator.ResetTrigger("Dmg");
        _animator.ResetTrigger("Idle");
        _animator.SetTrigger("Idle");
    }

    public void Run()
    {
        _animator.ResetTrigger("Idle");
        _animator.SetTrigger("Run");
    }

    public void Atk()
    {
        _animator.ResetTrigger("Idle");
        // Records which attack kind is playing; AtkStrike and AtkEnd read it to call the matching
        // EntityBase method.
        isAttackFinishBlow = false;
        _animator.SetTrigger("Atk");
    }

    public void FinishBlow()
    {
        _animator.ResetTrigger("Idle");
        isAttackFinishBlow = true;
        _animator.SetTrigger("FinishBlow");
    }

    public void Dmg()
    {
        _animator.ResetTrigger("Idle");
        _animator.SetTrigger("Dmg");
    }

    public void Win()
    {
        _animator.ResetTrigger("Idle");
        _animator.SetTrigger("Win");
    }

    public void Lose()
    {
        _animator.ResetTrigger("Idle");
        _animator.SetTrigger("Lose");
    }
    public void Continue()
    {
        _animator.ResetTrigger("Idle");
        _animator.SetTrigger("Continue");
    }

    public void Skill()
    {
        _animator.ResetTrigger("Idle");
        _animator.SetTrigger("Skill");
    }
    public void SkillEnd()
    {
        _animator.ResetTrigger("Idle");
        _animator.SetTrigger("Idle");
    }

    public void AtkEnd()
    {
        if (!isAttackFinishBlow)
        {
            _entityBase.AtkEnd();
        }
        else
        {
            _entityBase.FinishBlowAtkEnd();
        }
    }
    public void AtkStrike()
    {
        Singleton<SoundController>.Instance.Effect.Play_Effect(_entityBase.effectSetData.se_start);
        if (!isAttackFinishBlow)
        {
            _entityBase.AtkDammage();
        }
        else
        {
            _entityBase.FinishBlowAction();
        }
    }

    public void EffectStart()
    {
		Singleton<EffectPoolManager>.Instance.Spawn(_entityBase.effectSetData.atk_start, _entityBase.transform.position);
    }
    public void EffectMiddle()
    {
        Singleton<SoundController>.Instance.Effect.Play_Effect(_entityBase.effectSetData.se_middle);
        // Atk_type 0 spawns the middle effect on the entity itself. Any other type spawns it at
        // the body's effect spawn point and, if it carries a ProjectileEffect, launches it at the
        // current target.
        if (_entityBase.entityData.atk_type == 0)
        {
            Singleton<EffectPoolManager>.Instance.Spawn(_entityBase.effectSetData.atk_middle, _entityBase.transform.position);
        }
        else
        {
            Transform obj = Singleton<EffectPoolManager>.Instance.Spawn(_entityBase.effectSetData.atk_middle, _entityBase.bodyController.effectSpawnPoint.transform.position);
            if (obj != null)
            {
                ProjectileEffect effect = obj.GetComponent<ProjectileEffect>();
                if (effect != null)
                {
                    effect.Launch(_entityBase.myTarget, _entityBase);
                }
            }
        }
    }

    public void SkillEffect(string effect_name, Vector3 postion)
    {
    }

	public void EndDamage()
    {
        // Player entities always return to idle after damage; enemies only do if their hp is not
        // 0, so a defeated enemy is not pulled back to idle.
        if (_entityBase.myGroupController.entityType == EntityType.PLAYER)
        {
            _entityBase.Idle();
        }
        else
        {
            if (_entityBase.hp != 0)
                _entityBase.Idle();
        }
    }
    public void EndCombo()
    {
        if (_entityBase.hp != 0)
            Idle();
    }

    public void FinishBlowStart()
    {
        Singleton<EffectPoolManager>.Instance.Spawn(_entityBase.myFinishBlowData.eff1, _entityBase.bodyController.effectSpawnPoint.transform.position);
        Singleton<SoundController>.Instance.Effect.Play_Effect(_entityBase.myFinishBlowData.se1);
    }
    
    public void FinishBlowMiddle()
    {
        Singleton<EffectPoolManager>.Instance.Spawn(_entityBase.myFinishBlowData.eff2, _entityBase.bodyController.effectSpawnPoint.transform.position);
        Singleton<SoundController>.Instance.Effect.Play_Effect(_entityBase.myFinishBlowData.se2);
    }

    public void FinsihBlowStrike()
    {
        _entityBase.FinishBlowAction();
        Singleton<SoundController>.Instance.Effect.Play_Effect(_entityBase.myFinishBlowData.se3);
    }

    public void Combo(float comboStatus)
    {
        _animator.ResetTrigger("Idle");
        // Builds the trigger name from the combo number. Example: a comboStatus of 2 becomes
        // "Cmb2".
        _animator.SetTrigger("Cmb" + comboStatus);
    }
}
