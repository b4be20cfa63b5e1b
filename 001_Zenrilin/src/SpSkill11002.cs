/*
 * Player hit on every enemy, each computed as the caster's atk times the value times the element
 * factor against that enemy, minus its def, at least 1.
 */
using UnityEngine;

public class SpSkill11002 : SkillBase
{
    public override void Action()
    {
        foreach (var entit in EnemiesGroupManager.Instance.entities)
        {
            EntityBase entityBase = entit;
            EnemyEntity enemyEntity = entityBase as EnemyEntity;
            float amountDamage = _entityBase.atk * _skillData.value * BattleSystemManager.Instance.GetEllementAttackFactor(_skillData.element, entityBase.entityData.element) - enemyEntity.def;
            amountDamage = Mathf.Max(amountDamage, 1);
            enemyEntity.ReceiveDamage((int)amountDamage, enemyEntity);
        }
    }
}
