using System;
using UnityEngine;

/// <summary>
/// Plays the legacy Animation on this object and calls completeAction once, when the animation
/// has stopped playing or when it is skipped. An animation that plays by itself (without Play)
/// is followed the same way.
/// </summary>
public class AnimationControllerBasic : MonoBehaviour
{
	public Action completeAction;

	public bool isOnComplete { get; private set; }

	private bool started;

	/// <summary>
	/// A null anim plays the Animation's default clip.
	/// </summary>
	public void Play(string anim, Action onComplete)
	{
		completeAction = onComplete;
		isOnComplete = false;
		if (anim == null)
		{
			animation.Play();
		}
		else
		{
			animation.Play(anim);
		}
		started = true;
	}

	/// <summary>
	/// Stops the animation where it is and completes at once.
	/// </summary>
	public void Skip()
	{
		animation.Stop();
		OnComplete();
	}

	void Update()
	{
		if (isOnComplete)
		{
			return;
		}
		if (animation.isPlaying)
		{
			started = true;
		}
		else if (started)
		{
			OnComplete();
		}
	}

	/// <summary>
	/// Also the target of an animation event at the end of a clip.
	/// </summary>
	public void OnComplete()
	{
		if (isOnComplete)
		{
			return;
		}
		isOnComplete = true;
		started = false;
		if (completeAction != null)
		{
			completeAction();
		}
	}
}
