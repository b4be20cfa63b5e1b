/*
 * Default finish-blow presentation: the attacker moves next to the target, and the damage effect
 * spawns on the deck's target.
 */
using UnityEngine;

public class FinishBlowAnimationBase : SkillAnimationBase
{
    public override void SkillDamageEffect()
    {
        Transform trans = Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff3, DeckGroupManager.Instance.target.transform.position);
    }

    public override void PlayAnimation()
    {
        _skillBase.entityBase.FinishBlowAttack(FinishBlowAttackType.toTarget);
    }
}
