namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// One party of the user: its leader, its passive skill and whether it is the one in use.
    /// </summary>
    public class UserPartyBaseViewModel
    {
        public UserPartyBaseViewModel()
        {
        }

        public int PartyId { get; set; }
        public bool UsingFlg { get; set; }
        public long LeaderEquipId { get; set; }
        public int PassiveSkillId { get; set; }

        /// <summary>
        /// A copy that can be edited without touching this one.
        /// </summary>
        public UserPartyBaseViewModel Copy()
        {
            return (UserPartyBaseViewModel)MemberwiseClone();
        }

        /// <summary>
        /// True when every field matches, the in-use flag included.
        /// </summary>
        public bool Equal(UserPartyBaseViewModel other)
        {
            return PartyId == other.PartyId
                && UsingFlg == other.UsingFlg
                && LeaderEquipId == other.LeaderEquipId
                && PassiveSkillId == other.PassiveSkillId;
        }
    }
}
