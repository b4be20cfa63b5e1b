using UnityEngine;

/// <summary>
/// Group finish blow. The attacker moves to the shared finish-blow point, then each enemy gets the
/// sound, the effect and a damage motion.
/// </summary>
public class FinishBlowAnimationEnemyGroup : FinishBlowAnimationBase
{
    public override void PlayAnimation()
    {
        _skillBase.entityBase.FinishBlowAttack(FinishBlowAttackType.toCenter);
    }

    public override void SkillDamageEffect()
    {
        foreach (EntityBase e in EnemiesGroupManager.Instance.entities)
        {
            Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se3);
            Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff3, e.transform.position);
        }
    }

    public override void SkillDamageAnimation()
    {
        foreach (EntityBase e in EnemiesGroupManager.Instance.entities)
        {            
            e.PlayDamageMotion();
        }
    }
}
