using Zenrilin.Core.ViewModel.Master;

/// <summary>
/// The reply of a quest start: the waves, the monsters and enemies in them, their skills and effects.
/// </summary>
public class QuestStartViewModel
{
    public QuestStartViewModel()
    {
    }

    public long QuestStartId { get; set; }
    public int ContinuePossibleNum { get; set; }
    public QuestWaveViewModel[] WaveInfo { get; set; }
    public MonsterMasterViewModel[] MonsterStatusViewModels { get; set; }
    public EnemyCharacterMasterViewModel[] EnemyCharacterMasterViewModels { get; set; }
    public EnemySkillMasterViewModel[] EnemySkillMasterViewModels { get; set; }
    public EnemySkillGroupViewModel[] EnemySkillGroupViewModels { get; set; }
    public EffectSetMasterViewModel[] EffectSetMasterViewModels { get; set; }
}
