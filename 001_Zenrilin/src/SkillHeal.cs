using UnityEngine;

public class SkillHeal : SkillBase
{
    /// <summary>
    /// Heals the deck by the truncated value and shakes the background itself, because it replaces
    /// the base Action.
    /// </summary>
    public override void Action()
    {
        DeckGroupManager.Instance.AddHp((int)_skillData.value);
        BackgroundManager.Instance.ShakeBackGround(ShakeType.skill);
    }
}
