using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// An iTween call such as iTween.MoveAdd or iTween.MoveFrom, to be played by SerialPlay.
/// </summary>
public delegate void iTweenAction(GameObject target, Hashtable args);

public static class iTweenActionExtension
{
	/// <summary>
	/// Plays the tweens one after another on target: the arguments come in pairs of an iTweenAction
	/// and its Hashtable, and each tween starts when the one before has had its "time". The
	/// sequence runs as a coroutine of the target's first behaviour.
	/// </summary>
	public static void SerialPlay(this GameObject target, params object[] actionsAndArgs)
	{
		target.StartCoroutine(SerialPlayCoroutine(target, actionsAndArgs));
	}

	private static IEnumerator SerialPlayCoroutine(GameObject target, object[] actionsAndArgs)
	{
		for (int i = 0; i + 1 < actionsAndArgs.Length; i += 2)
		{
			iTweenAction action = (iTweenAction)actionsAndArgs[i];
			Hashtable args = (Hashtable)actionsAndArgs[i + 1];
			action(target, args);
			// iTween's own default length is one second.
			float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
			yield return new WaitForSeconds(time);
		}
	}
}
