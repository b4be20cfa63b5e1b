/*
 * Applies the atk-scaled finish blow formula to each enemy in the enemy group. Each entity is cast
 * to EnemyEntity, and each hit gets its own element factor and a minimum of 1.
 */
using UnityEngine;

public class FinishBlow21002 : SkillBase
{
    public override void Action()
    {
        foreach (EntityBase e in EnemiesGroupManager.Instance.entities)
        {
            EnemyEntity target = e as EnemyEntity;
            float dmg = _entityBase.atk * _skillData.value * Singleton<BattleSystemManager>.Instance.GetEllementAttackFactor(_skillData.element, target.entityData.element) - target.def;
            dmg = dmg * Singleton<SongSkillController>.Instance.GetFinishBlowFactor(_entityBase);
            dmg = Mathf.Max(dmg, 1);
            target.ReceiveDamage((int)dmg, target);
        }
    }
}
