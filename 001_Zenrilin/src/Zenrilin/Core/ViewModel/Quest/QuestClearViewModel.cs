namespace Zenrilin.Core.ViewModel.Quest
{
    /// <summary>
    /// The reply of a quest clear: experience and rank, growth points, drops and rewards, what opens
    /// next, and the battle and event results.
    /// </summary>
    public class QuestClearViewModel
    {
        public QuestClearViewModel()
        {
        }

        public int BeforeRank { get; set; }
        public int AfterRank { get; set; }
        public long BeforeExp { get; set; }
        public long GetExp { get; set; }
        public long GetGrowthPoint { get; set; }
        public UserRankUpViewModel[] UserRankUps { get; set; }
        public string StatusUpdateInfo { get; set; }
        public DropCharacterViewModel[] DropCharacters { get; set; }
        public ItemViewModel[] RewardItems { get; set; }
        public bool CanSubmitFriendRequest { get; set; }
        public ZenrilinCode.OpenType OpenType { get; set; }
        public int OpenId { get; set; }
        public BattleResultViewModel BattleResultViewModel { get; set; }
        public EventResultViewModel EventResultViewModel { get; set; }
    }
}
