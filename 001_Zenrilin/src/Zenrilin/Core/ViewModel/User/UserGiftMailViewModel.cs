using System;

namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// One gift in the gift box; GiftParams fills the {0} of its category's word.
    /// </summary>
    public class UserGiftMailViewModel
    {
        public UserGiftMailViewModel()
        {
        }

        public long GiftId { get; set; }
        public int GiftCategory { get; set; }
        public string GiftParams { get; set; }
        public bool IsLocked { get; set; }
        public bool ReadFlg { get; set; }
        public DateTime? Addtime { get; set; }
        public UserGiftItemViewModel[] GiftItems { get; set; }
    }
}
