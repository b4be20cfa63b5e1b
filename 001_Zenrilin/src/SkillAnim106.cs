/*
 * Plays an attack on every enemy as a timed coroutine: awaited cut-in, caster motion with se1 and
 * eff1, a 0.5 s pause, then a background shake, se2 and one eff2 on each enemy. After a further
 * 0.5 s it spawns hit effects, calls Action and plays damage motions. It then waits endTime and
 * runs EnemyDied to end the skill or move to the next wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillAnim106 : SkillAnim104 {
	protected override IEnumerator Animation() {
        yield return StartCoroutine("CutInAnimation");

        _skillBase.entityBase.SkillMotion();

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);

        yield return new WaitForSeconds(0.5f);

        Singleton<BackgroundManager>.Instance.ShakeBackGround(ShakeType.skill);
        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se2);
        // Eff2 is spawned at every entity in the enemy list, inactive ones included, unlike the
        // hit effects below, which check activeSelf.
        foreach (EntityBase en in EnemiesGroupManager.Instance.entities) {
            Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff2, en.transform.position);
        }

        yield return new WaitForSeconds(0.5f);

        SkillDamageEffect();
        _skillBase.Action();
        SkillDamageAnimation();

        yield return new WaitForSeconds(endTime);

        yield return StartCoroutine("EnemyDied");
    }

    public override void SkillDamageEffect() {
        foreach (EntityBase entity in EnemiesGroupManager.Instance.entities) {
            if (entity.gameObject.activeSelf) {
                // An active buff_type 0 enemy under formula 13001 gets se4/eff4 instead of
                // se3/eff3; with three active enemies the chosen sounds play three times.
                if (entity.buff_type == 0 && _skillBase.skillData.id_formula == 13001) {
                    Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se4);
                    Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff4, entity.transform.position);
                }
                else {
                    Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se3);
                    Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff3, entity.transform.position);
                }
            }
        }
    }

    public override void SkillDamageAnimation() {
        foreach (EntityBase entity in EnemiesGroupManager.Instance.entities) {
            // Enemies that got se4/eff4 also skip the damage motion; every other enemy plays it.
            if (entity.buff_type == 0) {
                if (_skillBase.skillData.id_formula != 13001) {
                    entity.PlayDamageMotion();
                }
            }
            else {
                entity.PlayDamageMotion();
            }
        }
    }
}
