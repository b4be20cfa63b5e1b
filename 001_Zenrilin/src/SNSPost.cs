using UnityEngine;

/// <summary>
/// Posting to Facebook goes through the device's share sheet, which is not part of this build:
/// the post is only logged.
/// </summary>
public static class SNSPost
{
	public static void Facebook(string message)
	{
		Debug.Log("SNSPost.Facebook: " + message);
	}
}
