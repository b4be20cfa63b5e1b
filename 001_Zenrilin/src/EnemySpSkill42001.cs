/*
 * Enemy skill that heals its own caster by the truncated skill value.
 */
using UnityEngine;

public class EnemySpSkill42001 : SkillBase
{
    public override void Action()
    {
        actionValue = (int)_skillData.value;
        entityBase.ReceiveHeal(actionValue, entityBase);
    }
}
