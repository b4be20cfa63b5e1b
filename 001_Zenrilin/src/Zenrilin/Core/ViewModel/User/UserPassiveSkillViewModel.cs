namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// A passive skill the user owns.
    /// </summary>
    public class UserPassiveSkillViewModel
    {
        public UserPassiveSkillViewModel()
        {
        }

        public int PassiveSkillId { get; set; }
    }
}
