namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// One line a character can say on the home screen.
    /// </summary>
    public class CharacterTalkMasterViewModel
    {
        public CharacterTalkMasterViewModel()
        {
        }

        public int CharacterId { get; set; }
        public string TalkContent { get; set; }
    }
}
