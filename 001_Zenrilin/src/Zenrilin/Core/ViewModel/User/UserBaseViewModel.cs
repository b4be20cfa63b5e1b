using System;

namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// The user's base data: name, rank and experience, stamina, points, crystals and the free and
    /// paid slot counts.
    /// </summary>
    public class UserBaseViewModel
    {
        public UserBaseViewModel()
        {
        }

        public string NickName { get; set; }
        public int UserRank { get; set; }
        public int MaxRank { get; set; }
        public long UserExp { get; set; }
        public long LowerExp { get; set; }
        public long UpperExp { get; set; }
        public int Stamina { get; set; }
        public int MaxStamina { get; set; }
        public DateTime StaminaLasthealtime { get; set; }
        public int TutorialStatus { get; set; }
        public long GachaPoint { get; set; }
        public long GrowthPoint { get; set; }
        public int CrystalFreeNum { get; set; }
        public int CrystalPayNum { get; set; }
        public int MaxPartyNum { get; set; }
        public int MaxPartyCost { get; set; }
        public int MaxCharacterFreeNum { get; set; }
        public int MaxCharacterPayNum { get; set; }
        public int MaxFriendFreeNum { get; set; }
        public int MaxFriendPayNum { get; set; }

        /// <summary>
        /// Free and paid crystals together.
        /// </summary>
        public int GetTotalCrystal()
        {
            return CrystalFreeNum + CrystalPayNum;
        }

        /// <summary>
        /// Character slots: the free ones plus the ones bought in the shop.
        /// </summary>
        public int GetMaxCharacterNum()
        {
            return MaxCharacterFreeNum + MaxCharacterPayNum;
        }

        /// <summary>
        /// Friend slots: the free ones plus the ones bought in the shop.
        /// </summary>
        public int GetMaxFriendNum()
        {
            return MaxFriendFreeNum + MaxFriendPayNum;
        }

        /// <summary>
        /// The tutorial is over once TutorialStatus reaches 999, the value the battle code checks.
        /// </summary>
        public bool IsTutorialUser()
        {
            return TutorialStatus < 999;
        }
    }
}
