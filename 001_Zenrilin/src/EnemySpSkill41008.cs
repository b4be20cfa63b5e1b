/*
 * Enemy skill that deals the truncated skill value as flat damage to the player deck, once per
 * deck entity, with each hit at least 1.
 */
using UnityEngine;

public class EnemySpSkill41008 : SkillBase
{
    public override void Action()
    {
		foreach (var entit in DeckGroupManager.Instance.entities)
		{
			EntityBase entityBase = entit;
			// Value 12.7 becomes 12 before the floor is applied.
			float amountDamage = (int)_skillData.value;
			amountDamage = Mathf.Max(amountDamage, 1);
			DeckGroupManager.Instance.Damage((int)amountDamage);
			int amountDmg = (int)amountDamage;
			GameplayController.Instance.floatingTextManagerDamage.SpawnFloatingText(amountDmg.ToString(), DeckGroupManager.Instance.formationController.GetFormationLeader().transform.position + new Vector3(0, 1, 0));
		}
    }
}
