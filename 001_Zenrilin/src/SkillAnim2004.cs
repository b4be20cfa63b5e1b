/*
 * Runs an enemy skill that acts first and then shows eff2 on each enemy. Action is called 0.4 s
 * after the parallel cut-in starts, followed by the caster's motion with se1 and eff1. After 0.5 s
 * se2 plays and eff2 spawns on every enemy, then the coroutine ends after endTime without
 * EnemyDied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillAnim2004 : SkillAnimationBase {
	protected override IEnumerator Animation() {

        StartCoroutine("CutInAnimation");
        yield return new WaitForSeconds(0.4f);

        _skillBase.Action();

        _skillBase.entityBase.SkillMotion();

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);

        yield return new WaitForSeconds(0.5f);

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se2);
        foreach (EntityBase en in EnemiesGroupManager.Instance.entities) {
            Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff2, en.transform.position);
        }
   
        // There is no second 0.5 s wait, so with the default endTime the coroutine ends at about
        // 1.4 s, while the cut-in panel stays until 2 s.
        yield return new WaitForSeconds(endTime);
    }

    /// <summary>
    /// Empty override: a call here plays neither se3 nor eff3 at the deck target.
    /// </summary>
    public override void SkillDamageEffect() {

    }

    protected override IEnumerator CutInAnimation() {
        // Skill cut-in Animation
        EnemySkillCutInPanelManagerUI skillCutIn = Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Insert<EnemySkillCutInPanelManagerUI>(Singleton<GameplayController>.Instance.gamePanel.panel.depth - 5, 1);
        skillCutIn.Init(_skillBase.entityBase.entityData,_skillBase.skillData.id);

        yield return new WaitForSeconds(2f);

        Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Remove<EnemySkillCutInPanelManagerUI>(2);

        yield return new WaitForSeconds(0.2f);
    }


}
