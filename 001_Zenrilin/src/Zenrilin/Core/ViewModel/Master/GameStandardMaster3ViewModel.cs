namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// Game-wide settings: data revisions, invitation switch and the limits of paid slots.
    /// </summary>
    public class GameStandardMaster3ViewModel
    {
        public GameStandardMaster3ViewModel()
        {
        }

        public int AssetBundleRevision { get; set; }
        public int AssetBundleBase { get; set; }
        public int AssetBundleDownloadMode { get; set; }
        public int CriwareRevision { get; set; }
        public bool IsInviteOpen { get; set; }
        public int PayCharacterCapacity { get; set; }
        public int PayCharacterLimit { get; set; }
        public int PayFriendCapacity { get; set; }
        public int PayFriendLimit { get; set; }
    }
}
