/*
 * Enemy skill that hits the player deck once per deck entity, each hit a skill-value percentage of
 * the deck HP at that moment.
 */
using UnityEngine;

public class EnemySpSkill41006 : SkillBase
{
    public override void Action()
    {
        foreach (var entit in DeckGroupManager.Instance.entities)
        {
            EntityBase entityBase = entit;
            // GetHP is read again on each pass, after the previous pass's Damage call.
            float amountDamage = DeckGroupManager.Instance.GetHP() * (_skillData.value / 100f);
            amountDamage = Mathf.Max(amountDamage, 1);
            DeckGroupManager.Instance.Damage((int)amountDamage);
            int amountDmg = (int)amountDamage;
            GameplayController.Instance.floatingTextManagerDamage.SpawnFloatingText(amountDmg.ToString(), DeckGroupManager.Instance.formationController.GetFormationLeader().transform.position + new Vector3(0, 1, 0));
        }

    }
}
