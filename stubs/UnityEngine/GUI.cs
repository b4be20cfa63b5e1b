// Stand-in for the Unity engine's immediate-mode GUI and input: nothing is drawn, no button is ever pressed, no key or mouse button is down.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static void Label(Rect position, string text)
		{
		}

		public static void Box(Rect position, string text)
		{
		}

		public static string TextField(Rect position, string text)
		{
			return text;
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			return text;
		}

		public static void BeginGroup(Rect position)
		{
		}

		public static void EndGroup()
		{
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}
	}

	public enum KeyCode
	{
		P = 112
	}

	public static class Input
	{
		public static Vector3 mousePosition {
			get { return Vector3.zero; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return false;
		}

		public static bool GetButtonUp(string buttonName)
		{
			return false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}
	}
}
