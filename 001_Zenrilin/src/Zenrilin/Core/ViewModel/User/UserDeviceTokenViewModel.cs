namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// The push notification token the server holds and whether notifications are on.
    /// </summary>
    public class UserDeviceTokenViewModel
    {
        public UserDeviceTokenViewModel()
        {
        }

        public string DeviceToken { get; set; }
        public bool Enable { get; set; }
    }
}
