/*
 * Single-target finish blow using the skill value as a flat base, not scaled by attack. It
 * subtracts defense, applies the song factor and keeps at least 1.
 */
using UnityEngine;

public class FinishBlow21003 : SkillBase
{
    public override void Action()
    {
        EntityBase target = DeckGroupManager.Instance.target;
        // E.g. value 300, factor 1, def 50 gives 250 before the song factor.
        float dmg = _skillData.value * Singleton<BattleSystemManager>.Instance.GetEllementAttackFactor(_skillData.element, target.entityData.element) - target.def;
        dmg = dmg * Singleton<SongSkillController>.Instance.GetFinishBlowFactor(_entityBase);
        dmg = Mathf.Max(dmg, 1);
        target.ReceiveDamage((int)dmg, target);
    }

}
