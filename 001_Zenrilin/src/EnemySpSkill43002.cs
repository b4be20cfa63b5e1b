/*
 * Sets buff_type 0 and effect_turn to the skill's turn_max on every entity in the enemy group.
 */
using UnityEngine;

public class EnemySpSkill43002 : SkillBase
{
    public override void Action()
    {
        foreach (var entit in EnemiesGroupManager.Instance.entities)
        {
            EntityBase enemyEntity = entit;
            enemyEntity.buff_type = 0;
            enemyEntity.effect_turn = _skillData.turn_max;
        }
    }
}
