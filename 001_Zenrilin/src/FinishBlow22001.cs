/*
 * Heals the deck group by a flat value times the finish-blow factor, truncated to an int.
 */
using UnityEngine;

public class FinishBlow22001 : SkillBase {

	public FinishBlow22001() {
	}

	public override void Action() {
		actionValue = (int)(_skillData.value * SongSkillController.Instance.GetFinishBlowFactor(_entityBase));
		DeckGroupManager.Instance.AddHp(actionValue);
	}
}
