/*
 * Shows an attack on the whole enemy group: the cut-in is awaited, the caster plays its skill
 * motion with se1 and eff1, and 0.5 s later the background shakes while se2 plays and eff2 appears
 * on each enemy. After another 0.5 s the hit effects spawn, Action runs and damage motions play,
 * in that order. EndTime then elapses before EnemyDied ends the skill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class SkillAnim107 : SkillAnim104
{
    protected override IEnumerator Animation()
    {
        yield return StartCoroutine("CutInAnimation");

        _skillBase.entityBase.SkillMotion();

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);

        yield return new WaitForSeconds(0.5f);

        Singleton<BackgroundManager>.Instance.ShakeBackGround(ShakeType.skill);
        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se2);
        foreach (EntityBase en in EnemiesGroupManager.Instance.entities) {
            Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff2, en.transform.position);
        }

        yield return new WaitForSeconds(0.5f);

        SkillDamageEffect();
        _skillBase.Action();
        SkillDamageAnimation();

        yield return new WaitForSeconds(endTime);

        // EnemyDied copies the enemy list and waits timeBetweenDie for each enemy whose VerifDie
        // returns true. It calls NextWave only once the whole group is dead.
        yield return StartCoroutine("EnemyDied");
    }

    public override void SkillDamageEffect()
    {
        foreach (EntityBase entity in EnemiesGroupManager.Instance.entities) {
            if (entity.gameObject.activeSelf) {
                // For each active enemy, formula 13001 with buff_type 0 picks se4 and eff4, and
                // everything else gets se3 and eff3.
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

    public override void SkillDamageAnimation()
    {
        foreach (EntityBase entity in EnemiesGroupManager.Instance.entities) {
            // The 13001 and buff_type 0 pairing gets no damage motion.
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
