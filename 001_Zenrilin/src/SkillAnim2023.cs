/*
 * Plays a skill on the enemy group. It uses the awaited base SkillCutInPanelManagerUI cut-in and
 * the caster's motion with se1 and eff1, then eff2 appears on each enemy. 1.3 s later Action runs
 * and, unless actionValue is -1, every enemy gets a "+value" text from the deck's heal text
 * manager. The coroutine then waits endTime and ends without EnemyDied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillAnim2023 : SkillAnimationBase {
	protected override IEnumerator Animation() {
        yield return StartCoroutine("CutInAnimation");

        _skillBase.entityBase.SkillMotion();

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);

        yield return new WaitForSeconds(0.5f);

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se2);

        foreach (EntityBase en in EnemiesGroupManager.Instance.entities) {
            Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff2, en.transform.position);
        }

        yield return new WaitForSeconds(1f);

        yield return new WaitForSeconds(0.3f);

        _skillBase.Action();

        // With actionValue 50 and three enemies, three "+50" texts appear, one at each enemy's
        // position.
        if (_skillBase.actionValue != -1) {
            foreach (EntityBase en in EnemiesGroupManager.Instance.entities) {
                DeckGroupManager.Instance.healFloatingTextManager.SpawnFloatingText("+" + _skillBase.actionValue.ToString(), en.transform.position);
            }
        }

        yield return new WaitForSeconds(endTime);
    }

    public override void SkillDamageEffect() {
    }

}
