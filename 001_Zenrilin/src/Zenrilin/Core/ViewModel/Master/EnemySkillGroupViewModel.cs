namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// The skill patterns an enemy chooses from, shared by the monsters with this SkillGroupId.
    /// </summary>
    public class EnemySkillGroupViewModel
    {
        public EnemySkillGroupViewModel()
        {
        }

        public int SkillGroupId { get; set; }
        public EnemySkillPattern[] EnemySkillPatterns { get; set; }
    }
}
