namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// The gift box: the gifts, the received history and the words for each gift category.
    /// </summary>
    public class UserGiftInfoViewModel
    {
        public UserGiftInfoViewModel()
        {
        }

        public UserGiftMailViewModel[] UserGift { get; set; }
        public UserGiftItemHistoryViewModel[] UserGiftHistory { get; set; }
        public GiftWordViewModel[] GiftWord { get; set; }
    }
}
