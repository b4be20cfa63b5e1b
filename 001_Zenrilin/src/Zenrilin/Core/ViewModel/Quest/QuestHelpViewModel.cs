namespace Zenrilin.Core.ViewModel.Quest
{
    /// <summary>
    /// The guests offered for a quest, and the game ids to hide or that already gave gacha points.
    /// </summary>
    public class QuestHelpViewModel
    {
        public QuestHelpViewModel()
        {
        }

        public QuestGuestUserViewModel[] QuestGuestUser { get; set; }
        public int[] HideGameIds { get; set; }
        public int[] AlreadyGachaPointGameIds { get; set; }
    }
}
