/*
 * Single-target finish blow. Attack times skill value times element factor, minus the target's
 * defense, then scaled by the song factor, kept at least 1 and truncated to int.
 */
using UnityEngine;

public class FinishBlow21001 : SkillBase
{
    public override void Action()
    {
        EntityBase target = DeckGroupManager.Instance.target;
        // E.g. atk 100, value 2, factor 1.5, def 50 gives 100 × 2 × 1.5 − 50 = 250 before the song
        // factor.
        float dmg = _entityBase.atk * _skillData.value * Singleton<BattleSystemManager>.Instance.GetEllementAttackFactor(_skillData.element, target.entityData.element) - target.def;
        dmg = dmg * Singleton<SongSkillController>.Instance.GetFinishBlowFactor(_entityBase);
        dmg = Mathf.Max(dmg, 1);
        target.ReceiveDamage((int)dmg, target);
    }
}
