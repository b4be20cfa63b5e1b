namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// The effect and sound names used by one attack.
    /// </summary>
    public class EffectSetMasterViewModel
    {
        public EffectSetMasterViewModel()
        {
        }

        public int EffectSetId { get; set; }
        public string Move { get; set; }
        public string AtkStart { get; set; }
        public string AtkMiddle { get; set; }
        public string AtkDmg { get; set; }
        public string SeStart { get; set; }
        public string SeMiddle { get; set; }
        public string SeDmg { get; set; }
    }
}
