// Stand-in for the push notification service (the device's registration for remote notifications): hands out a device token made on this machine; no notification ever arrives.
using System;

namespace PushService
{
	public static class PushNotificationService
	{
		static string deviceToken;

		/// <summary>
		/// The token of this device: 64 hex digits, the same for the whole run.
		/// </summary>
		public static string GetDeviceToken()
		{
			if (deviceToken == null)
			{
				deviceToken = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
			}
			return deviceToken;
		}
	}
}
