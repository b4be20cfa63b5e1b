/*
 * Enemy skill that heals every entity in the enemy group by a skill-value percentage of its own
 * hpmax, at least 1.
 */
using UnityEngine;

public class EnemySpSkill42002 : SkillBase
{
    public override void Action()
    {
		foreach (var entit in EnemiesGroupManager.Instance.entities) {
            EntityBase enemyEntity = entit;
            float amountHeal = enemyEntity.hpmax * (_skillData.value / 100f);
            amountHeal = Mathf.Max(amountHeal, 1);
            enemyEntity.ReceiveHeal((int)amountHeal, enemyEntity);

		}
    }
}
