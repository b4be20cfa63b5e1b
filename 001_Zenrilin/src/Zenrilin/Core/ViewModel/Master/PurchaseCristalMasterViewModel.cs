namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// One crystal pack sold in the shop; ItemId is the store's product id.
    /// </summary>
    public class PurchaseCristalMasterViewModel
    {
        public PurchaseCristalMasterViewModel()
        {
        }

        public string ItemId { get; set; }
        public int Price { get; set; }
        public int CristalCount { get; set; }
        public int BonusCount { get; set; }
    }
}
