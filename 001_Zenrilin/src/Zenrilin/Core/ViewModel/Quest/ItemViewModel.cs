namespace Zenrilin.Core.ViewModel.Quest
{
    /// <summary>
    /// An item rewarded by a quest; RewardFormatText takes the item name as {0}.
    /// </summary>
    public class ItemViewModel
    {
        public ItemViewModel()
        {
        }

        public int ItemCategory { get; set; }
        public int ItemId { get; set; }
        public int ItemNum { get; set; }
        public string RewardFormatText { get; set; }
    }
}
