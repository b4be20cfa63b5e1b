namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// One pattern of an enemy skill group: the skill and when it triggers.
    /// </summary>
    public class EnemySkillPattern
    {
        public EnemySkillPattern()
        {
        }

        public int SkillId { get; set; }
        public int TriggerType { get; set; }
        public int TriggerPercentage { get; set; }
        public int HpPercentage { get; set; }
        public int HpPercentageEnd { get; set; }
    }
}
