namespace Zenrilin.Core.ViewModel.Quest
{
    /// <summary>
    /// The battle figures sent back with a quest clear.
    /// </summary>
    public class BattleResultViewModel
    {
        public BattleResultViewModel()
        {
        }

        public int MaxCombo { get; set; }
        public int MaxDamage { get; set; }
    }
}
