/*
 * Enemy single hit on the player deck, using atk times value times the element factor against the
 * formation leader, minus leader def, with a floor of 1.
 */
using UnityEngine;

public class EnemySpSkill41002 : SkillBase
{
    public override void Action()
    {
        float amountDamage = _entityBase.atk * _skillData.value * BattleSystemManager.Instance.GetEllementAttackFactor(_skillData.element, DeckGroupManager.Instance.formationController.GetFormationLeader().entityData.element) - DeckGroupManager.Instance.formationController.GetFormationLeader().def;
        amountDamage = Mathf.Max(amountDamage, 1);
        // Rounded for the floating text only; the Damage call truncates, so 7.6 deals 7 but shows
        // 8.
        var amDamage = (int)System.Math.Round(amountDamage);
        DeckGroupManager.Instance.Damage((int)amountDamage);
        GameplayController.Instance.floatingTextManagerDamage.SpawnFloatingText(amDamage.ToString(), DeckGroupManager.Instance.formationController.GetFormationLeader().transform.position + new Vector3(0, 1, 0));
    }
}
