/*
 * Player skill that adds a fixed 5 turns to the enemy group and ignores the skill value.
 */
using UnityEngine;

public class SkillAddTurn : SkillBase
{
    public override void Action()
    {
        EnemiesGroupManager.Instance.AddTurnToGroup(5);
    }
}
