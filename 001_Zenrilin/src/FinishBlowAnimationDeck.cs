/*
 * Finish blow aimed at the player's side: the attacker stays in place while a sound and effect
 * play on each deck member.
 */
using UnityEngine;

public class FinishBlowAnimationDeck : FinishBlowAnimationBase
{
    public override void SkillDamageEffect()
    {
        foreach (EntityBase e in DeckGroupManager.Instance.entities)
        {
            Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se3);
            Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff3, e.transform.position);
        }
    }

    public override void SkillDamageAnimation()
    {
    }

    public override void PlayAnimation()
    {
        _skillBase.entityBase.FinishBlowAttack(FinishBlowAttackType.inPlace);
    }
}
