/*
 * Sets buff_type to 0 on the caster and its effect_turn to the skill's turn_max.
 */
using UnityEngine;

public class EnemySpSkill43001 : SkillBase
{
    public override void Action()
    {
        entityBase.buff_type = 0;
        entityBase.effect_turn = _skillData.turn_max;
    }
}
