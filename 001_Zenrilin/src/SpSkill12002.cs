/*
 * Heals the deck by a skill-value percentage of its max HP; value 10 with max HP 500 gives 50.
 */
using UnityEngine;

public class SpSkill12002 : SkillBase
{
    public override void Action()
    {
        actionValue = (int)(DeckGroupManager.Instance.GetMaxHP() * (_skillData.value / 100f));
        DeckGroupManager.Instance.AddHp(actionValue);
    }
}
