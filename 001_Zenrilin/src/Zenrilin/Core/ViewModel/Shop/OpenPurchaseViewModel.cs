namespace Zenrilin.Core.ViewModel.Shop
{
    /// <summary>
    /// The id the server gives a purchase when it is opened.
    /// </summary>
    public class OpenPurchaseViewModel
    {
        public OpenPurchaseViewModel()
        {
        }

        public long PurchaseId { get; set; }
    }
}
