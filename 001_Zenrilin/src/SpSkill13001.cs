/*
 * Calls ShowAllTurnCounter on the enemy group, then 0.8 seconds later adds the truncated skill
 * value to the enemy group's turns through LateAdd.
 */
using UnityEngine;

public class SpSkill13001 : SkillBase
{
    public override void Action()
    {
        EnemiesGroupManager.Instance.ShowAllTurnCounter();
        Invoke("LateAdd",0.8f);
    }

    void LateAdd()
    {
        EnemiesGroupManager.Instance.AddTurnToGroupBySkillEffectCheck((int)_skillData.value);
    }
}
