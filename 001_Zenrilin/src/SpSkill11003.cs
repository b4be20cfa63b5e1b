/*
 * Player hit on the selected target using the skill value times the element factor minus the
 * target's def, without the caster's atk, at least 1.
 */
using UnityEngine;

public class SpSkill11003 : SkillBase
{
    public override void Action()
    {
        var target = DeckGroupManager.Instance.target;
        float amountDamage = _skillData.value * BattleSystemManager.Instance.GetEllementAttackFactor(_skillData.element, target.entityData.element) - target.def;
        amountDamage = Mathf.Max(amountDamage, 1);
        target.ReceiveDamage((int)amountDamage, target);
    }
}
