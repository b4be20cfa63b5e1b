/*
 * Adds turns to the deck group's current target, scaled by the finish-blow factor.
 */
using UnityEngine;

public class FinishBlow23001 : SkillBase {

	public FinishBlow23001() {
	}

	public override void Action() {
		DeckGroupManager.Instance.target.TurnAdd((int)(_skillData.value * SongSkillController.Instance.GetFinishBlowFactor(_entityBase)));
	}

}
