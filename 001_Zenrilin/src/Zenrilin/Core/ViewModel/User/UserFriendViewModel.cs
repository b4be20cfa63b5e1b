using System;

namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// A friend, a friend request or a searched user, with the character they lend.
    /// </summary>
    public class UserFriendViewModel
    {
        public UserFriendViewModel()
        {
        }

        public int GameId { get; set; }
        public string NickName { get; set; }
        public int UserRank { get; set; }
        public DateTime LastPlayDate { get; set; }
        public DateTime RegistrationDate { get; set; }
        public bool IsFavorite { get; set; }
        public bool IsNew { get; set; }
        public UserEquipCharacterViewModel UserEquipCharacter { get; set; }
    }
}
