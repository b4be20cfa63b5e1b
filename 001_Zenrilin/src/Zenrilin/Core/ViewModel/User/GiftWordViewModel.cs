namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// Title, text and navi icon shown for one gift category.
    /// </summary>
    public class GiftWordViewModel
    {
        public GiftWordViewModel()
        {
        }

        public int GiftCategory { get; set; }
        public string GiftTitle { get; set; }
        public string GiftWord { get; set; }
        public int NaviIconId { get; set; }
    }
}
