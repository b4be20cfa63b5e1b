// Stand-in for NGUI's RealTime: the engine's clock; time ignores the time scale.
using UnityEngine;

public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Time.deltaTime; } }
}
