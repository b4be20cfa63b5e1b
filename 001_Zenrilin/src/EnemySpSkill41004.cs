/*
 * Enemy hit that deals skill value times the element factor against the formation leader to the
 * player deck, with no atk or def term.
 */
using UnityEngine;

public class EnemySpSkill41004 : SkillBase
{
    public override void Action()
    {
        float amountDamage = _skillData.value * BattleSystemManager.Instance.GetEllementAttackFactor(_skillData.element, DeckGroupManager.Instance.formationController.GetFormationLeader().entityData.element);
        amountDamage = Mathf.Max(amountDamage, 1);
        // The float is truncated after the floor of 1, so 10.9 deals 10.
        DeckGroupManager.Instance.Damage((int)amountDamage);
        int amountDmg = (int)amountDamage;
        GameplayController.Instance.floatingTextManagerDamage.SpawnFloatingText(amountDmg.ToString(), DeckGroupManager.Instance.formationController.GetFormationLeader().transform.position + new Vector3(0, 1, 0));
    }
}
