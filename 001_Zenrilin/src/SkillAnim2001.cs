/*
 * Plays an enemy skill that hits the player's formation leader. The enemy cut-in is started but
 * not awaited, so the caster's motion with se1 and eff1 begins after 0.4 s while the panel still
 * shows. After two 0.5 s steps come eff2, the hit effect, Action and the leader's damage motion.
 * The coroutine ends after endTime without running EnemyDied.
 */
using System.Collections;
using UnityEngine;

public class SkillAnim2001 : SkillAnimationBase
{
    protected override IEnumerator Animation()
    {


        // Not yielded: with the default endTime the sequence finishes at about 1.9 s, before this
        // cut-in removes its panel at 2 s.
        StartCoroutine("CutInAnimation");
        yield return new WaitForSeconds(0.4f);
        _skillBase.entityBase.SkillMotion();

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.entityBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);

        yield return new WaitForSeconds(0.5f);

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se2);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff2, DeckGroupManager.Instance.formationController.GetFormationLeader().transform.position);

        yield return new WaitForSeconds(0.5f);

        SkillDamageEffect();
        _skillBase.Action();
        SkillDamageAnimation();

        yield return new WaitForSeconds(endTime);
    }

    public override void SkillDamageEffect()
    {
        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.entityBase.skillData.se3);
        // Se3 and eff3 are placed at whatever leader GetFormationLeader returns at the time of
        // this call.
        Transform vfx = Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff3, DeckGroupManager.Instance.formationController.GetFormationLeader().transform.position);
    }

    public override void SkillDamageAnimation()
    {
        DeckGroupManager.Instance.formationController.GetFormationLeader().PlayDamageMotion();
    }

    protected override IEnumerator CutInAnimation() {
        // Skill cut-in Animation
        EnemySkillCutInPanelManagerUI skillCutIn = Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Insert<EnemySkillCutInPanelManagerUI>(Singleton<GameplayController>.Instance.gamePanel.panel.depth - 5, 1);
        // The enemy panel gets the caster's entity data and the skill id, while the base player
        // cut-in gets only the entity data.
        skillCutIn.Init(_skillBase.entityBase.entityData,_skillBase.skillData.id);

        yield return new WaitForSeconds(2f);

        Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Remove<EnemySkillCutInPanelManagerUI>(2);

        yield return new WaitForSeconds(0.2f);
    }
}
