/*
 * Enemy hit that ignores the caster's atk: skill value times the element factor against the
 * formation leader, minus leader def, at least 1.
 */
using UnityEngine;

public class EnemySpSkill41003 : SkillBase
{
    public override void Action()
    {
        EntityBase leader = DeckGroupManager.Instance.formationController.GetFormationLeader();
        float amountDamage = _skillData.value * BattleSystemManager.Instance.GetEllementAttackFactor(_skillData.element, leader.entityData.element) - leader.def;
        // For example, value 40, factor 1.5 and def 20 give 40.
        amountDamage = Mathf.Max(amountDamage, 1);
        DeckGroupManager.Instance.Damage((int)amountDamage);
        int amountDmg = (int)amountDamage;
        GameplayController.Instance.floatingTextManagerDamage.SpawnFloatingText(amountDmg.ToString(), DeckGroupManager.Instance.formationController.GetFormationLeader().transform.position + new Vector3(0, 1, 0));
    }
}
