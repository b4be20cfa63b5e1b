using System;
using UnityEngine;

/// <summary>
/// A message set up in the inspector: Exec sends methodName to target, with the sending
/// component as its argument.
/// </summary>
[Serializable]
public class DelegateMessage
{
	public GameObject target;
	public string methodName;

	/// <summary>
	/// With errorIfNotRecieved, a target without such a method logs an error.
	/// </summary>
	public void Exec(Component source, bool errorIfNotRecieved)
	{
		target.SendMessage(methodName, source, errorIfNotRecieved ? SendMessageOptions.RequireReceiver : SendMessageOptions.DontRequireReceiver);
	}
}
