/*
 * Same as the base except that only the effect spawn is overridden; it still moves to the target.
 */
using UnityEngine;

public class FinishBlowAnimationEnemy : FinishBlowAnimationBase {

	public override void SkillDamageEffect()
    {
        Transform trans = Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff3, DeckGroupManager.Instance.target.transform.position);
    }
}
