/*
 * Plays an enemy attack on every deck entity. The enemy cut-in starts without being awaited, and
 * the caster's motion with se1 and eff1 starts 0.4 s later. After 0.5 s se2 plays and eff2 spawns
 * on each deck entity. After another 0.5 s a hit effect is spawned on each entity, Action runs and
 * each entity plays its damage motion, in that order. The coroutine ends after endTime without
 * EnemyDied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillAnim2012 : SkillAnimationBase
{
	protected override IEnumerator Animation() {

        // Skill cut-in Animation
        StartCoroutine("CutInAnimation");
        yield return new WaitForSeconds(0.4f);

        _skillBase.entityBase.SkillMotion();

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.entityBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);

        yield return new WaitForSeconds(0.5f);

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se2);
        foreach(EntityBase en in DeckGroupManager.Instance.entities) {
            Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff2, en.transform.position);
        }

        yield return new WaitForSeconds(0.5f);

        SkillDamageEffect();
        _skillBase.Action();
        SkillDamageAnimation();

        yield return new WaitForSeconds(endTime);
    }

    public override void SkillDamageEffect() {
        // Se3 is taken from the caster's own skillData and played once for the whole deck, while
        // eff3 is spawned on each entity.
        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.entityBase.skillData.se3);
        foreach (EntityBase en in DeckGroupManager.Instance.entities) {
            Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff3, en.transform.position);
        }
    }

    public override void SkillDamageAnimation() {
        foreach(EntityBase en in DeckGroupManager.Instance.entities) {
            en.PlayDamageMotion();
        }
    }
    protected override IEnumerator CutInAnimation() {
        // Skill cut-in Animation
        EnemySkillCutInPanelManagerUI skillCutIn = Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Insert<EnemySkillCutInPanelManagerUI>(Singleton<GameplayController>.Instance.gamePanel.panel.depth - 5, 1);
        // Unlike the base player cut-in, the enemy panel also gets the skill id; the panel is
        // removed after 2 s, and the coroutine ends 0.2 s later.
        skillCutIn.Init(_skillBase.entityBase.entityData,_skillBase.skillData.id);

        yield return new WaitForSeconds(2f);

        Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Remove<EnemySkillCutInPanelManagerUI>(2);

        yield return new WaitForSeconds(0.2f);
    }
}
