/*
 * Hits every enemy for the skill value as flat damage, truncated after a floor of 1, ignoring
 * element and def.
 */
using UnityEngine;

public class SpSkill11008 : SkillBase
{
    public override void Action()
    {
        foreach (var entit in EnemiesGroupManager.Instance.entities)
        {
            EntityBase entityBase = entit;
            float amountDamage = _skillData.value;
            amountDamage = Mathf.Max(amountDamage, 1);
            entityBase.ReceiveDamage((int)amountDamage, entityBase);
        }
    }
}
