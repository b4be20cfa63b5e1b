/*
 * Plays a single-target skill: after the awaited cut-in and the caster's motion with se1 and eff1,
 * it shakes the background and spawns eff2 at the deck's current target. It then calls Action and
 * runs EnemyDied after endTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillAnim108 : SkillAnim104
{
	protected override IEnumerator Animation() {
        yield return StartCoroutine("CutInAnimation");

        _skillBase.entityBase.SkillMotion();

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);

        yield return new WaitForSeconds(0.5f);

        Singleton<BackgroundManager>.Instance.ShakeBackGround(ShakeType.skill);
        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se2);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff2, DeckGroupManager.Instance.target.transform.position);

        yield return new WaitForSeconds(0.5f);

        SkillDamageEffect();
        _skillBase.Action();
        SkillDamageAnimation();

        yield return new WaitForSeconds(endTime);

        yield return StartCoroutine("EnemyDied");
    }


    /// <summary>
    /// Both hooks are empty, so around Action no hit effect or damage motion plays on anyone.
    /// </summary>
    public override void SkillDamageEffect() {
    }

    public override void SkillDamageAnimation() {

    }
}
