/*
 * Plays a skill centred on the caster whose result is shown as a number. Se1 comes from the
 * caster's own skillData, while eff1 and eff2 both spawn at the caster. Action then runs, and
 * EnemyDied follows endTime.
 */
using UnityEngine;
using System.Collections;

public class SkillAnim122 : SkillAnimationBase {

    protected override IEnumerator Animation() {
        yield return StartCoroutine("CutInAnimation");

        _skillBase.entityBase.SkillMotion();

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.entityBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);

        yield return new WaitForSeconds(0.5f);

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se2);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff2, _skillBase.entityBase.transform.position);

        yield return new WaitForSeconds(0.5f);

        _skillBase.Action();
        // An actionValue of -1 skips the text; otherwise, for example 120, the deck's heal text
        // shows "120" with no plus sign.
        if (_skillBase.actionValue != -1) {
            DeckGroupManager.Instance.healFloatingTextManager.SpawnFloatingText(_skillBase.actionValue.ToString(), DeckGroupManager.Instance.healFloatingTextManager.transform.position);
        }

        yield return new WaitForSeconds(endTime);

        yield return StartCoroutine("EnemyDied");
    }
}
