/*
 * Adds turns to the whole deck group, scaled by the finish-blow factor.
 */
using UnityEngine;

public class FinishBlow23006 : SkillBase {
	
	public FinishBlow23006() {
	}

	public override void Action() {
		DeckGroupManager.Instance.AddTurnToGroup((int)(_skillData.value * SongSkillController.Instance.GetFinishBlowFactor(_entityBase)));
	}
}
