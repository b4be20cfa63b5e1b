/*
 * Adds the truncated skill value as turns to the formation leader.
 */
using UnityEngine;

public class SpSkill13005 : SkillBase
{
    public override void Action()
    {
        DeckGroupManager.Instance.formationController.GetFormationLeader().TurnAdd((int)_skillData.value);
    }
}
