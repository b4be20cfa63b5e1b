/*
 * Plays the sound and effect once, on the attacking entity itself.
 */
using UnityEngine;

public class FinishBlowAnimationPlayer : FinishBlowAnimationBase
{
    public override void SkillDamageEffect()
    {
        Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se3);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff3, _skillBase.entityBase.transform.position);
    }
}
