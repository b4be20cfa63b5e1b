/*
 * Hits the selected target for the skill value as flat damage, truncated, at least 1.
 */
using UnityEngine;

public class SpSkill11007 : SkillBase
{
    public override void Action()
    {
        var target = DeckGroupManager.Instance.target;
        float amountDamage = _skillData.value ;
        amountDamage = Mathf.Max(amountDamage, 1);
        target.ReceiveDamage((int)amountDamage, target);
    }
}
