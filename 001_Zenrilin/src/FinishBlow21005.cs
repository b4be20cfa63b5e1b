/*
 * Deals damage as a percentage of the target's current hp, scaled by the song factor.
 */
using UnityEngine;

public class FinishBlow21005 : SkillBase {

    public override void Action()
    {
        EntityBase target = DeckGroupManager.Instance.target;
        // E.g. hp 800 and value 25 gives 800 × 0.25 = 200.
        float dmg = (target.hp * (_skillData.value / 100f));
        dmg = dmg * Singleton<SongSkillController>.Instance.GetFinishBlowFactor(_entityBase);
        dmg = Mathf.Max(dmg, 1);
        target.ReceiveDamage((int)dmg, target);
    }
}
