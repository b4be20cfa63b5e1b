/*
 * Player hit on every enemy: the skill value times the element factor against each enemy, minus
 * its def, at least 1, with no atk term.
 */
using UnityEngine;

public class SpSkill11004 : SkillBase
{
    public override void Action()
    {
        foreach (var entit in EnemiesGroupManager.Instance.entities)
        {
            EntityBase entityBase = entit;
            float amountDamage = _skillData.value * BattleSystemManager.Instance.GetEllementAttackFactor(_skillData.element, entityBase.entityData.element) - entityBase.def;
            amountDamage = Mathf.Max(amountDamage, 1);
            entityBase.ReceiveDamage((int)amountDamage, entityBase);
        }
    }
}
