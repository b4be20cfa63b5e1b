/*
 * Enemy skill that deals a percentage of the player deck's current HP, set by the skill value,
 * with a minimum of 1.
 */
using UnityEngine;

public class EnemySpSkill41005 : SkillBase
{
    public override void Action()
    {
        // Value 25 with deck HP 300 gives 75; HP 2 gives 0, which is raised to 1.
        float amountDamage = (int)(DeckGroupManager.Instance.GetHP() * (_skillData.value / 100f));
        amountDamage = Mathf.Max(amountDamage, 1);
        DeckGroupManager.Instance.Damage((int)amountDamage);
        int amountDmg = (int)amountDamage;
        GameplayController.Instance.floatingTextManagerDamage.SpawnFloatingText(amountDmg.ToString(), DeckGroupManager.Instance.formationController.GetFormationLeader().transform.position + new Vector3(0, 1, 0));
    }
}
