// Stand-in for the Unity engine's Debug: writes the log to the host's log sink (the console by default).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Log(ToText(message));
		}

		public static void Log(object message, Object context)
		{
			Engine.Log(ToText(message));
		}

		public static void LogWarning(object message)
		{
			Engine.Log("Warning: " + ToText(message));
		}

		public static void LogWarning(object message, Object context)
		{
			Engine.Log("Warning: " + ToText(message));
		}

		public static void LogError(object message)
		{
			Engine.Log("Error: " + ToText(message));
		}

		public static void LogError(object message, Object context)
		{
			Engine.Log("Error: " + ToText(message));
		}

		public static void LogException(Exception exception)
		{
			Engine.Log("Exception: " + exception);
		}

		public static void LogException(Exception exception, Object context)
		{
			Engine.Log("Exception: " + exception);
		}

		// Pausing the editor: there is no editor here, so the call is logged.
		public static void Break()
		{
			Engine.Log("Debug.Break");
		}

		// Drawing a line in the scene view: nothing is drawn.
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}

		static string ToText(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
