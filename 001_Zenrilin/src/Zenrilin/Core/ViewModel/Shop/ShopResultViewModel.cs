namespace Zenrilin.Core.ViewModel.Shop
{
    /// <summary>
    /// Whether the user may buy crystals now.
    /// </summary>
    public class ShopResultViewModel
    {
        public ShopResultViewModel()
        {
        }

        public bool IsChargeable { get; set; }
    }
}
