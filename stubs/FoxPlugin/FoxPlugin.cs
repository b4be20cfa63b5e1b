// Stand-in for the F.O.X SDK's FoxPlugin (sales tracking): keeps the parameters added and logs what an LTV event would send.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FoxPlugin
{
	static readonly Dictionary<string, string> parameters = new Dictionary<string, string>();

	public static void addParameter(string name, string value)
	{
		parameters[name] = value;
	}

	/// <summary>Logs the LTV point with the parameters added since the last send, then clears them.</summary>
	public static void sendLtv(int ltvId)
	{
		Debug.Log("FoxPlugin: sendLtv " + ltvId + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
		parameters.Clear();
	}
}
