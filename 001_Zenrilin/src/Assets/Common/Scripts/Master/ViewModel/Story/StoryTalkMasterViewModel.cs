namespace Assets.Common.Scripts.Master.ViewModel.Story
{
    /// <summary>
    /// One line of a story: the speaker and text, the background, music and item, the fade and
    /// the three character places. FadeType and FadeColor hold StoryProcessController's enums.
    /// </summary>
    public class StoryTalkMasterViewModel
    {
        /// <summary>
        /// How a line's character effects run with its text; 0, the default, lets the text start
        /// at once.
        /// </summary>
        public enum CharacterEffectDestinction
        {
            Union = 1
        }

        public StoryTalkMasterViewModel()
        {
        }

        public int StoryId { get; set; }
        public int NameId { get; set; }
        public string Body { get; set; }
        public int FontSize { get; set; }
        public float ViewSpeed { get; set; }
        public int VoiceId { get; set; }
        public int BgId { get; set; }
        public int BgmId { get; set; }
        public int ItemId { get; set; }
        public int FadeType { get; set; }
        public int FadeColor { get; set; }
        public float FadeSpeed { get; set; }
        public int CharacterEffectType { get; set; }
        public int LeftImageId { get; set; }
        public int LeftFeelingId { get; set; }
        public int LeftEffect { get; set; }
        public int CenterImageId { get; set; }
        public int CenterFeelingId { get; set; }
        public int CenterEffect { get; set; }
        public int RightImageId { get; set; }
        public int RightFeelingId { get; set; }
        public int RightEffect { get; set; }
    }
}
