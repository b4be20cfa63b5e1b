/*
 * Adds turns to the formation leader, scaled by the finish-blow factor and truncated to an int.
 */
using UnityEngine;

public class FinishBlow23005 : SkillBase {
	
	public FinishBlow23005() {
	}

	public override void Action() {
		DeckGroupManager.Instance.formationController.GetFormationLeader().TurnAdd((int)(_skillData.value * SongSkillController.Instance.GetFinishBlowFactor(_entityBase)));
	}
}
