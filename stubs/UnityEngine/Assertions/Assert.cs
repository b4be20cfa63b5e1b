// Stand-in for the Unity engine's UnityEngine.Assertions namespace, which one file imports and uses nothing from.
namespace UnityEngine.Assertions
{
	public static class Assert
	{
	}
}
