namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// One item carried by a gift.
    /// </summary>
    public class UserGiftItemViewModel
    {
        public UserGiftItemViewModel()
        {
        }

        public int ItemCategory { get; set; }
        public int ItemId { get; set; }
        public int ItemNum { get; set; }
    }
}
