/*
 * Heals the deck group by a percentage of its current hp, scaled by the finish-blow factor. The
 * result is recorded in actionValue.
 */
using UnityEngine;

public class FinishBlow22002 : SkillBase {

	public FinishBlow22002() {
	}

	public override void Action() {
		float heal = DeckGroupManager.Instance.GetHP() * (_skillData.value / 100f);
		heal = heal * SongSkillController.Instance.GetFinishBlowFactor(_entityBase);

		actionValue = (int)heal;
		DeckGroupManager.Instance.AddHp((int)heal);
	}
}
