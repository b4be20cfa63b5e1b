/*
 * Heals the deck by the caster's heal times the skill value, truncated into actionValue.
 */
using UnityEngine;

public class SpSkill12003 : SkillBase
{
    public override void Action()
    {
        actionValue = (int)(_entityBase.heal * _skillData.value);
        DeckGroupManager.Instance.AddHp(actionValue);
    }
}
