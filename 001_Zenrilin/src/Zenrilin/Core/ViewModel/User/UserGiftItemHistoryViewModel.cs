using System;

namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// One received gift item in the gift history.
    /// </summary>
    public class UserGiftItemHistoryViewModel
    {
        public UserGiftItemHistoryViewModel()
        {
        }

        public int ItemCategory { get; set; }
        public int ItemId { get; set; }
        public int ItemNum { get; set; }
        public DateTime OpenTime { get; set; }
    }
}
