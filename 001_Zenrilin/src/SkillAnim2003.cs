/*
 * Runs an enemy skill whose effect is applied before any visuals. 0.4 s after starting the cut-in
 * in parallel it calls Action, then plays the caster's motion with se1 and eff1, and after 0.5 s
 * se2 and eff2, both at the caster. It then waits 0.5 s plus endTime and ends without hit effects,
 * damage motions or EnemyDied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillAnim2003 : SkillAnimationBase {
	protected override IEnumerator Animation() {

        StartCoroutine("CutInAnimation");
        yield return new WaitForSeconds(0.4f);

        // Action comes before SkillMotion here, so its result is already in place while the cut-in
        // panel is still showing.
        _skillBase.Action();

        _skillBase.entityBase.SkillMotion();

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.entityBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);

        yield return new WaitForSeconds(0.5f);

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se2);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff2, _skillBase.entityBase.transform.position);
   
        yield return new WaitForSeconds(0.5f);

        yield return new WaitForSeconds(endTime);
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
