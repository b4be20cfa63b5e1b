/*
 * Deals a flat damage value to the deck group's current target, scaled by the finish-blow factor
 * and floored at 1.
 */
using UnityEngine;

public class FinishBlow21007 : SkillBase {

	public FinishBlow21007() {
	}

	public override void Action() {
		EntityBase target = DeckGroupManager.Instance.target;
		float damage = _skillData.value;
		damage = damage * SongSkillController.Instance.GetFinishBlowFactor(_entityBase);
		damage = Mathf.Max(damage, 1);
		target.ReceiveDamage((int)damage, target);
	}
}
