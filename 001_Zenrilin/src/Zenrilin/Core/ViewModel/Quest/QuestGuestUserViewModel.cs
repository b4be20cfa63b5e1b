using System;
using Zenrilin.Core.ViewModel.User;

namespace Zenrilin.Core.ViewModel.Quest
{
    /// <summary>
    /// A user who can join a quest as a guest, with the character they lend.
    /// </summary>
    public class QuestGuestUserViewModel
    {
        public QuestGuestUserViewModel()
        {
        }

        public int GameId { get; set; }
        public string NickName { get; set; }
        public int UserRank { get; set; }
        public DateTime LastPlayDate { get; set; }
        public int GachaPoint { get; set; }
        public UserEquipCharacterViewModel UserEquipCharacter { get; set; }
    }
}
