/*
 * Deals the same flat damage to every enemy, scaled by the finish-blow factor and kept at a
 * minimum of 1.
 */
using UnityEngine;

public class FinishBlow21008 : SkillBase {
	
	public FinishBlow21008() {
	}

	public override void Action() {
		foreach (EntityBase en in EnemiesGroupManager.Instance.entities) {
			float damage = _skillData.value;
			damage = damage * SongSkillController.Instance.GetFinishBlowFactor(_entityBase);
			damage = Mathf.Max(damage, 1);
			en.ReceiveDamage((int)damage, en);
		}
	}
}
