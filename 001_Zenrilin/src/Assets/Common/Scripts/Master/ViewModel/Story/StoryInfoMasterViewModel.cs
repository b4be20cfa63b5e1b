namespace Assets.Common.Scripts.Master.ViewModel.Story
{
    /// <summary>
    /// One story: its talk lines in order and the character images they use.
    /// </summary>
    public class StoryInfoMasterViewModel
    {
        public StoryInfoMasterViewModel()
        {
        }

        public StoryTalkMasterViewModel[] StoryTalkMaster { get; set; }
        public StoryImageMasterViewModel[] StoryImageMaster { get; set; }
    }
}
