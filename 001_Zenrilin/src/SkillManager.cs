/// <summary>
/// Factory that attaches the skill component matching a skill's formula id to an entity's
/// GameObject and returns it. Player entities and all other entity types use separate id tables, so
/// the ids 0 and 1 give a player class or an enemy class depending on the entity type. An unknown
/// id logs a warning, attaches nothing and returns null. Init is not called here, so the returned
/// component's fields stay null until the caller initializes it with the data and the entity.
/// </summary>
public class SkillManager : Singleton<SkillManager> {
    /// <summary>
    /// Each call adds a new component, so calling it twice for one entity leaves two skill
    /// components on that entity.
    /// </summary>
    public SkillBase AddSkillToCharacter(SkillData skillData, EntityBase entityBase)
    {
        SkillBase skillManager = null;
        // Only PLAYER uses the first table; any other entity type, not only enemies, goes to the
        // second table.
        if(entityBase.entityType == EntityType.PLAYER)
        {
            switch (skillData.id_formula)
            {
                // Ids 11001 to 11008 are damage skills against the selected target or against all
                // enemies, based on atk, a flat value, the element factor, or a percentage of the
                // target's HP.
                case 11001:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill11001>();
                    break;
                case 11002:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill11002>();
                    break;
                case 11003:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill11003>();
                    break;
                case 11004:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill11004>();
                    break;
                case 11005:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill11005>();
                    break;
                case 11006:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill11006>();
                    break;
                case 11007:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill11007>();
                    break;
                case 11008:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill11008>();
                    break;
                // Ids 12001 to 12003 heal the deck by a flat value, a percentage of max HP, or the
                // caster's heal stat.
                case 12001:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill12001>();
                    break;
                case 12002:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill12002>();
                    break;
                case 12003:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill12003>();
                    break;
                // Ids 13001, 13005 and 13006 add turns to the enemy group, the formation leader
                // and the deck group.
                case 13001:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill13001>();
                    break;
                case 13005:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill13005>();
                    break;
                case 13006:
                    skillManager = entityBase.gameObject.AddComponent<SpSkill13006>();
                    break;
                // Ids 21001 to 23006 map to the FinishBlow classes whose numbers match the ids.
                case 21001:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow21001>();
                    break;
                case 21002:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow21002>();
                    break;
                case 21003:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow21003>();
                    break;
                case 21004:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow21004>();
                    break;
                case 21005:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow21005>();
                    break;
                case 21006:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow21006>();
                    break;
                case 21007:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow21007>();
                    break;
                case 21008:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow21008>();
                    break;
                case 22001:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow22001>();
                    break;
                case 22002:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow22002>();
                    break;
                case 22003:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow22003>();
                    break;
                case 23001:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow23001>();
                    break;
                case 23005:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow23005>();
                    break;
                case 23006:
                    skillManager = entityBase.gameObject.AddComponent<FinishBlow23006>();
                    break;
                // For the player, 0 adds SkillHeal and 1 adds SkillAddTurn, which always adds 5
                // enemy turns whatever the skill value.
                case 0:
                    skillManager = entityBase.gameObject.AddComponent<SkillHeal>();
                    break;
                case 1:
                    skillManager = entityBase.gameObject.AddComponent<SkillAddTurn>();
                    break;
                // skillManager stays null here, so callers must handle a null return.
                default:
                    UnityEngine.Debug.LogWarning("Warning no formula for id:" + skillData.id_formula);
                    break;
            }
        }
        else
        {
            // Enemy table: 41001 to 41008 damage the player deck, 42001 to 42003 heal, 43001 and
            // 43002 set buff fields; the order of the cases does not affect matching.
            switch (skillData.id_formula)
            {
                // These eight damage skills differ in formula: atk-based, value-based, percentage
                // of deck HP, or flat, and 41006 and 41008 hit once per deck entity.
                case 41001:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill41001>();
                    break;
                case 41002:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill41002>();
                    break;
                case 41003:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill41003>();
                    break;
                case 41004:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill41004>();
                    break;
                case 41005:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill41005>();
                    break;
                case 41006:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill41006>();
                    break;
                case 41007:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill41007>();
                    break;
                case 41008:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill41008>();
                    break;
                case 42001:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill42001>();
                    break;
                case 42002:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill42002>();
                    break;
                case 42003:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill42003>();
                    break;
                // For enemies, 0 and 1 give classes that keep SkillBase.Action, so they only shake
                // the background.
                case 0:
                    skillManager = entityBase.gameObject.AddComponent<EnemySkillHeal>();
                    break;
                case 1:
                    skillManager = entityBase.gameObject.AddComponent<EnemySkillAddTurn>();
                    break;
                case 43001:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill43001>();
                    break;
                case 43002:
                    skillManager = entityBase.gameObject.AddComponent<EnemySpSkill43002>();
                    break;
                // An unknown enemy id also leaves the result null after logging the warning.
                default:
                    UnityEngine.Debug.LogWarning("Warning no formula for id:" + skillData.id_formula);
                    break;
            }
        }
        // Null for unknown ids, otherwise the freshly added component, not yet initialized.
        return skillManager;
    }
}
