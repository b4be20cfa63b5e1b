namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// The counts shown on the friend badges.
    /// </summary>
    public class UserFriendBadgeViewModel
    {
        public UserFriendBadgeViewModel()
        {
        }

        public int FriendNum { get; set; }
        public int FriendRequestNum { get; set; }
    }
}
