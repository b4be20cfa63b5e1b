/*
 * Plays an enemy attack on the whole player deck. The enemy cut-in runs in parallel, and the
 * caster's motion with se1 and eff1 starts 0.4 s in. Next the background shakes and eff2 appears
 * at the deck's group centre. After another 0.5 s every deck entity gets a hit effect, Action runs
 * and every deck entity plays its damage motion. The coroutine ends after endTime without
 * EnemyDied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillAnim2002 : SkillAnimationBase
{
	protected override IEnumerator Animation() {


        // The cut-in is not awaited; it keeps its panel up until 2 s, while the damage step
        // already happens at 1.4 s.
        StartCoroutine("CutInAnimation");
        yield return new WaitForSeconds(0.4f);
        _skillBase.entityBase.SkillMotion();

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);

        yield return new WaitForSeconds(0.5f);

        Singleton<BackgroundManager>.Instance.ShakeBackGround(ShakeType.skill);
        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se2);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff2, DeckGroupManager.Instance.groupCenter.position);

        yield return new WaitForSeconds(0.5f);

        SkillDamageEffect();
        _skillBase.Action();
        SkillDamageAnimation();

        yield return new WaitForSeconds(endTime);
    }

    public override void SkillDamageEffect() {
        foreach (EntityBase en in DeckGroupManager.Instance.entities) {
            // Se3 plays once per deck entity, so a five-member deck triggers it five times.
            Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se3);
            Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff3, en.transform.position);
        }
    }

    public override void SkillDamageAnimation() {
        foreach (EntityBase en in DeckGroupManager.Instance.entities) {
            en.PlayDamageMotion();
        }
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
