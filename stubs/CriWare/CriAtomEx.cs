// Stand-in for CRI ADX2's CriAtomEx and CriAtomExSequencer statics: game variables keep their values; the sequencer's event callback is kept, and no event comes.
using System.Collections.Generic;

public static class CriAtomEx
{
	static readonly Dictionary<string, float> gameVariables = new Dictionary<string, float>();

	/// <summary>The value last set, or 0.</summary>
	public static float GetGameVariable(string name)
	{
		float value;
		return gameVariables.TryGetValue(name, out value) ? value : 0f;
	}

	public static void SetGameVariable(string name, float value)
	{
		gameVariables[name] = value;
	}
}

public static class CriAtomExSequencer
{
	public delegate void EventCbFunc(string eventParamsString);

	static EventCbFunc eventCallback;

	public static void SetEventCallback(EventCbFunc func, string separator = "\t")
	{
		eventCallback = func;
	}
}
