namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// One material of an evolution: the character and how many are needed.
    /// </summary>
    public class EvolutionMaterialMasterViewModel
    {
        public EvolutionMaterialMasterViewModel()
        {
        }

        public int MaterialCharacterId { get; set; }
        public int MaterialNum { get; set; }
    }
}
