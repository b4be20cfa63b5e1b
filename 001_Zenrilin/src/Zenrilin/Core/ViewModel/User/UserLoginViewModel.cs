namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// The reply of the login call: the user id and the keys for the following requests.
    /// </summary>
    public class UserLoginViewModel
    {
        public UserLoginViewModel()
        {
        }

        public int UserId { get; set; }
        public string SessionToken { get; set; }
        public string Secret { get; set; }
    }
}
