/*
 * Healing finish blow that plays in place. It sounds and spawns the effect on every deck member,
 * then a coroutine launches a heart projectile to the heal text position and, half a second and
 * 0.3 s later, shows the heal amount.
 */
using UnityEngine;
using System.Collections;

public class FinishBlowAnimation323 : FinishBlowAnimationBase
{
    //Heal
    public override void SkillDamageEffect()
    {
        foreach (EntityBase e in DeckGroupManager.Instance.entities)
        {
            Singleton<SoundController>.Instance.Effect.Play_Effect (_skillBase.skillData.se3);
            Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff3, e.transform.position);
        }

        // Started by name, so the string must match the coroutine's method name.
        StartCoroutine("HealEffect");
    }

    IEnumerator HealEffect()
    {
        yield return new WaitForSeconds(0.5f);
        // Converts the heal text's position from the UI camera to screen space, then into a world
        // point for the deck camera.
        Vector3 positionEnd = Singleton<CameraManager>.Instance.deckCamera.ScreenToWorldPoint(Singleton<CameraManager>.Instance.UICamera.WorldToScreenPoint(DeckGroupManager.Instance.healFloatingTextManager.transform.position));
        ProjectileDropEffect pdEffect = Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropMiddle, transform.position).GetComponent<ProjectileDropEffect>();
        pdEffect.LunchToPosition(positionEnd, DropType.Heart, 0);
        yield return new WaitForSeconds(0.3f);
        Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropEnd, positionEnd);
        // An actionValue of -1 skips the "+N" floating text.
        if (_skillBase.actionValue != -1)
        {
            DeckGroupManager.Instance.healFloatingTextManager.SpawnFloatingText("+" + _skillBase.actionValue.ToString(), DeckGroupManager.Instance.healFloatingTextManager.transform.position);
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
