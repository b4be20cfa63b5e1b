using PushService;

/// <summary>
/// Gets this device's push notification token. The title flow asks for it right after
/// /user/getdevicetoken has brought the token the server holds; the device's token replaces it,
/// so the /user/setdevicetoken that follows sends the present one.
/// </summary>
public class PushNotificationController
{
	public PushNotificationController()
	{
	}

	public string GetPushNotificationIdentifier()
	{
		string deviceToken = PushNotificationService.GetDeviceToken();
		Singleton<SystemManager>.Instance.masterData.UserDeviceToken.DeviceToken = deviceToken;
		return deviceToken;
	}
}
