/*
 * Plays an attack on the enemy group as one coroutine: an awaited cut-in, the caster's motion with
 * se1 and eff1, then after 0.5 s a background shake with se2 and eff2 at the enemy group centre.
 * After another 0.5 s come per-enemy hit effects, the skill's Action and damage motions, in that
 * order. It then waits endTime and runs EnemyDied, which ends the skill and may start the next
 * wave.
 */
using UnityEngine;
using System.Collections;

public class SkillAnim105 : SkillAnim104 {

    protected override IEnumerator Animation() {
        yield return StartCoroutine("CutInAnimation");

        _skillBase.entityBase.SkillMotion();

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);
      
        yield return new WaitForSeconds(0.5f);
        
        Singleton<BackgroundManager>.Instance.ShakeBackGround(ShakeType.skill);
        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se2);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff2, EnemiesGroupManager.Instance.groupCenter.transform.position);

        yield return new WaitForSeconds(0.5f);

        SkillDamageEffect();
        _skillBase.Action();
        SkillDamageAnimation();

        yield return new WaitForSeconds(endTime);

        // With the default endTime of 0.5 this death check starts about 3.7 s after the cut-in
        // opens (2 + 0.2 + 0.5 + 0.5 + 0.5), after Action so VerifDie sees the state Action left.
        yield return StartCoroutine("EnemyDied");
    }

    public override void SkillDamageEffect() {
        foreach (EntityBase entity in EnemiesGroupManager.Instance.entities) {
            if (entity.gameObject.activeSelf) {
                // An active enemy with buff_type 0 under formula 13001 gets se4 and eff4; any
                // other case gets se3 and eff3, one sound per active enemy.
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
            // Same test as the hit effect: those enemies skip the damage motion, every other enemy
            // plays it, and no activeSelf check is made here.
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
