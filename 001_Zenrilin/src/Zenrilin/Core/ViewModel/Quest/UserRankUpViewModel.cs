namespace Zenrilin.Core.ViewModel.Quest
{
    /// <summary>
    /// The experience range of one user rank.
    /// </summary>
    public class UserRankUpViewModel
    {
        public UserRankUpViewModel()
        {
        }

        public int UserRank { get; set; }
        public long LowerExp { get; set; }
        public long UpperExp { get; set; }
    }
}
