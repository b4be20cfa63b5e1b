/*
 * Plays a heal on the player's deck: after the awaited cut-in and caster motion, eff2 appears on
 * each deck entity, then a heart drop flies from this object toward the heal text. After 0.3 s the
 * drop lands, Action runs and the amount is shown with a plus sign. EndTime and EnemyDied follow.
 */
using UnityEngine;
using System.Collections;

public class SkillAnim123 : SkillAnimationBase {

    protected override IEnumerator Animation() {
        yield return StartCoroutine("CutInAnimation");

        _skillBase.entityBase.SkillMotion();

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se1);
        Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff1, _skillBase.entityBase.transform.position);

        yield return new WaitForSeconds(0.5f);

        Singleton<SoundController>.Instance.Effect.Play_Effect(_skillBase.skillData.se2);

        foreach (EntityBase en in DeckGroupManager.Instance.entities) {
            Singleton<EffectPoolManager>.Instance.Spawn(_skillBase.skillData.eff2, en.transform.position);
        }

        yield return new WaitForSeconds(1f);

        // The heal text sits in UI space, so its position goes through the UI camera to screen
        // coordinates and back out through the deck camera to give a world point the drop can fly
        // to.
        Vector3 positionEnd = Singleton<CameraManager>.Instance.deckCamera.ScreenToWorldPoint(Singleton<CameraManager>.Instance.UICamera.WorldToScreenPoint(DeckGroupManager.Instance.healFloatingTextManager.transform.position));
        ProjectileDropEffect pdEffect = ((GameObject)Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropMiddle, base.transform.position).gameObject).GetComponent<ProjectileDropEffect>();
        pdEffect.LunchToPosition(positionEnd, DropType.Heart, 0);

        yield return new WaitForSeconds(0.3f);

        // This landing burst uses the deck-camera point, while the one after Action uses the
        // text's own untransformed position.
        Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropEnd, positionEnd);

        _skillBase.Action();
        Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.effDropEnd, DeckGroupManager.Instance.healFloatingTextManager.transform.position);

        if (_skillBase.actionValue != -1) {
            DeckGroupManager.Instance.healFloatingTextManager.SpawnFloatingText("+" + _skillBase.actionValue.ToString(), DeckGroupManager.Instance.healFloatingTextManager.transform.position);
        }

        yield return new WaitForSeconds(endTime);

        yield return StartCoroutine("EnemyDied");
    }


    public override void SkillDamageEffect() {
    }
}
