/*
 * Enemy skill that deals the skill value as flat damage to the player deck, at least 1, shown
 * above the formation leader.
 */
using UnityEngine;

public class EnemySpSkill41007 : SkillBase
{
    public override void Action()
    {
        float amountDamage = _skillData.value;
        amountDamage = Mathf.Max(amountDamage, 1);
        // Truncated: value 12.7 deals 12.
        DeckGroupManager.Instance.Damage((int)amountDamage);
        int amountDmg = (int)amountDamage;
        GameplayController.Instance.floatingTextManagerDamage.SpawnFloatingText(amountDmg.ToString(), DeckGroupManager.Instance.formationController.GetFormationLeader().transform.position + new Vector3(0, 1, 0));
    }
}
