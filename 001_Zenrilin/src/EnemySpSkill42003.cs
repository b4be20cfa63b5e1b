/*
 * Enemy self-heal of the caster's heal times the skill value, truncated; 20 times 1.5 gives 30.
 */
using UnityEngine;

public class EnemySpSkill42003 : SkillBase
{
    public override void Action()
    {
        actionValue = (int)(_entityBase.heal * _skillData.value);
        _entityBase.ReceiveHeal(actionValue, _entityBase);
    }
}
