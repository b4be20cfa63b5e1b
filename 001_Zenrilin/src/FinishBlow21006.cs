/*
 * Hits every enemy for a percentage of its own current hp, scaled by the finish-blow factor and
 * never below 1 damage.
 */
using UnityEngine;

public class FinishBlow21006 : SkillBase {

	public FinishBlow21006() {
	}

	public override void Action() {
		foreach (EntityBase en in EnemiesGroupManager.Instance.entities) {
			// For example, hp 500 with value 20 gives 100, and a factor of 1.5 raises it to 150.
			float damage = en.hp * (_skillData.value / 100f);
			damage = damage * SongSkillController.Instance.GetFinishBlowFactor(_entityBase);
			damage = Mathf.Max(damage, 1);
			en.ReceiveDamage((int)damage, en);
		}
	}

}
