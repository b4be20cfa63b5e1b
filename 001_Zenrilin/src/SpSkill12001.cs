/*
 * Heals the player deck by the truncated skill value and keeps that amount in actionValue.
 */
using UnityEngine;

public class SpSkill12001 : SkillBase
{
    public override void Action()
    {
        actionValue = (int)_skillData.value;
        DeckGroupManager.Instance.AddHp(actionValue);
    }
}
