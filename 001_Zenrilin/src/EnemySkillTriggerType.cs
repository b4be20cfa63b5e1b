/// <summary>
/// 敵スキルの発動条件（EnemySkillPattern.TriggerType）。0 is the HP-range trigger that EnemyEntity
/// checks; 1 is the first-attack skill (ZenrilinCode.EnemySkillType.先制スキル).
/// </summary>
public enum EnemySkillTriggerType
{
    FirstAttack = 1,
}
