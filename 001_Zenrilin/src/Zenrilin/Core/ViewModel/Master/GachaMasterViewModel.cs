namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// One gacha offer. CurrencyType and GachaType hold the values of ZenrilinCode.CurrencyType
    /// and ZenrilinCode.GachaType.
    /// </summary>
    public class GachaMasterViewModel
    {
        public GachaMasterViewModel()
        {
        }

        public int GachaId { get; set; }
        public int GachaType { get; set; }
        public int SelectId { get; set; }
        public int NewsId { get; set; }
        public int CurrencyType { get; set; }
        public int Price { get; set; }
        public string Name { get; set; }
        public string Desc { get; set; }
        public string ImageUrl { get; set; }
        public GachaFeaturedMasterViewModel[] GachaFeaturedMasters { get; set; }
    }
}
