namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// One slot of a party; PositionId 1 is the leader.
    /// </summary>
    public class UserPartyMemberViewModel
    {
        public UserPartyMemberViewModel()
        {
        }

        public int PartyId { get; set; }
        public int PositionId { get; set; }
        public long EquipId { get; set; }

        /// <summary>
        /// A copy that can be edited without touching this one.
        /// </summary>
        public UserPartyMemberViewModel Copy()
        {
            return (UserPartyMemberViewModel)MemberwiseClone();
        }

        /// <summary>
        /// True when the same character sits in the same slot of the same party.
        /// </summary>
        public bool Equal(UserPartyMemberViewModel other)
        {
            return PartyId == other.PartyId
                && PositionId == other.PositionId
                && EquipId == other.EquipId;
        }
    }
}
