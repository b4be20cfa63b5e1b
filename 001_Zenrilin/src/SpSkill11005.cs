/*
 * Hits the selected target for a skill-value percentage of its current hp; value 20 on 150 hp
 * deals 30.
 */
using UnityEngine;

public class SpSkill11005 : SkillBase
{
    public override void Action()
    {
        var target = DeckGroupManager.Instance.target;
        float amountDamage = target.hp * (_skillData.value / 100f);
        amountDamage = Mathf.Max(amountDamage, 1);
        target.ReceiveDamage((int)amountDamage, target);
    }
}
