using UnityEngine;
using PlatformSDK;

/// <summary>
/// The game's hold on the publisher's platform SDK, a component of FWObject: the SDK is started
/// when the base scene loads.
/// </summary>
public class SydazaAPIController : MonoBehaviour
{
	void Awake()
	{
		PlatformSdk.Initialize();
	}
}
