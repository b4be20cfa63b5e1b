/*
 * Adds the truncated skill value as turns to the whole deck group.
 */
using UnityEngine;

public class SpSkill13006 : SkillBase
{
    public override void Action()
    {
        DeckGroupManager.Instance.AddTurnToGroup((int)_skillData.value);
    }
}
