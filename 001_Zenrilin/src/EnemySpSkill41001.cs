/*
 * Enemy single hit on the player deck: the caster's atk times the skill value times the element
 * factor against the formation leader, minus the leader's def.
 */
using UnityEngine;

public class EnemySpSkill41001 : SkillBase
{
    public override void Action()
    {
        float amountDamage = _entityBase.atk * _skillData.value * BattleSystemManager.Instance.GetEllementAttackFactor(_skillData.element, DeckGroupManager.Instance.formationController.GetFormationLeader().entityData.element) - DeckGroupManager.Instance.formationController.GetFormationLeader().def;
        Debug.Log("Enemy amountDamage=" + amountDamage);
        // Floor of 1: atk 10, value 1.5, factor 1 and def 20 give -5, which is raised to 1.
        amountDamage = Mathf.Max(amountDamage, 1);
        DeckGroupManager.Instance.Damage((int)amountDamage);
        int amountDmg = (int)amountDamage;
        GameplayController.Instance.floatingTextManagerDamage.SpawnFloatingText(amountDmg.ToString(), DeckGroupManager.Instance.formationController.GetFormationLeader().transform.position + new Vector3(0, 1, 0));
    }
}
