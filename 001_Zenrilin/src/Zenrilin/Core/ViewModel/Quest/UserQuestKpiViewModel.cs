namespace Zenrilin.Core.ViewModel.Quest
{
    /// <summary>
    /// The battle figures sent with a quest clear and to the KPI call.
    /// </summary>
    public class UserQuestKpiViewModel
    {
        public UserQuestKpiViewModel()
        {
        }

        public long QuestStartId { get; set; }
        public int StageId { get; set; }
        public int TurnNum { get; set; }
        public int BreakMonsterNum { get; set; }
        public int MaxCombo { get; set; }
        public int TotalCombo { get; set; }
        public int MaxDamage { get; set; }
        public int TotalDamage { get; set; }
    }
}
