using UnityEngine;

/// <summary>
/// Keeps the device's status bar strip at the top of the screen free: the cameras below this
/// object draw only under it.
/// </summary>
public class CameraViewPortStatusBar : MonoBehaviour
{
	/// <summary>
	/// Height of the status bar in screen pixels.
	/// </summary>
	public float statusBarHeight = 40f;

	void Start()
	{
		float height = 1f - statusBarHeight / Screen.height;
		foreach (Camera viewCamera in GetComponentsInChildren<Camera>(true))
		{
			viewCamera.rect = new Rect(0f, 0f, 1f, height);
		}
	}
}
