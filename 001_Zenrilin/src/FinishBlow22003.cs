/*
 * Heals the deck group by the caster's heal stat times the skill value, scaled by the finish-blow
 * factor.
 */
using UnityEngine;

public class FinishBlow22003 : SkillBase {

	public FinishBlow22003() {
	}

	public override void Action() {
		float heal = _entityBase.heal * _skillData.value;
		heal = heal * SongSkillController.Instance.GetFinishBlowFactor(_entityBase);

		actionValue = (int)heal;
		DeckGroupManager.Instance.AddHp((int)heal);
	}
}
