/*
 * Hits every enemy for a skill-value percentage of that enemy's current hp, at least 1; value 10
 * on 55 hp deals 5.
 */
using UnityEngine;

public class SpSkill11006 : SkillBase
{
    public override void Action()
    {
        foreach (var entit in EnemiesGroupManager.Instance.entities)
        {
            EntityBase entityBase = entit;
            float amountDamage = entityBase.hp * (_skillData.value / 100f);
            amountDamage = Mathf.Max(amountDamage, 1);
            entityBase.ReceiveDamage((int)amountDamage, entityBase);
        }
    }
}
