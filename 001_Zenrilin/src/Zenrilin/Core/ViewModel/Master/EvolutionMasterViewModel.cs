namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// One evolution: the character before and after, its growth point cost and its materials.
    /// </summary>
    public class EvolutionMasterViewModel
    {
        public EvolutionMasterViewModel()
        {
        }

        public int EvolutionId { get; set; }
        public int BeforeCharacterId { get; set; }
        public int AfterCharacterId { get; set; }
        public long GrowthPoint { get; set; }
        public EvolutionMaterialMasterViewModel[] Materials { get; set; }
    }
}
