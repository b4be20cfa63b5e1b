// Stand-in for the publisher's platform SDK (the native library behind SydazaAPIController): initializing it only logs.
using UnityEngine;

namespace PlatformSDK
{
	public static class PlatformSdk
	{
		public static void Initialize()
		{
			Debug.Log("PlatformSdk.Initialize");
		}
	}
}
