/*
 * Applies the flat, unscaled finish blow formula to every enemy. Each target gets its own element
 * factor and defense, and at least 1 damage.
 */
using UnityEngine;

public class FinishBlow21004 : SkillBase {

    public override void Action()
    {
        foreach (EntityBase e in EnemiesGroupManager.Instance.entities)
        {
            EntityBase target = e;
            float dmg = _skillData.value * Singleton<BattleSystemManager>.Instance.GetEllementAttackFactor(_skillData.element, target.entityData.element) - target.def;
            dmg = dmg * Singleton<SongSkillController>.Instance.GetFinishBlowFactor(_entityBase);
            dmg = Mathf.Max(dmg, 1);
            target.ReceiveDamage((int)dmg, target);
        }
    }
}
