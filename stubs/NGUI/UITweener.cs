// Stand-in for NGUI's UITweener: playing sets the end value at once; the finished callbacks run on the tweener's next Update.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	public GameObject eventReceiver;
	public string callWhenFinished;

	// Told once when the play in progress finishes (UIPlayTween waits on it).
	internal System.Action onFinishedOnce;

	bool mForward = true;
	bool mPlaying;

	// Sets the from value, or the to value at the end.
	protected abstract void Apply(bool atEnd);

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		mForward = forward;
		Apply(forward);
		mPlaying = true;
		enabled = true;
	}

	// Back to the start of the current direction; a play in progress is dropped.
	public void ResetToBeginning()
	{
		mPlaying = false;
		onFinishedOnce = null;
		Apply(!mForward);
	}

	// Callers that start several tweens and then count their finishes need the callbacks after
	// the call that played them has returned, so they run here, a frame later.
	protected virtual void Update()
	{
		if (!mPlaying) return;
		mPlaying = false;
		enabled = false;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		System.Action once = onFinishedOnce;
		onFinishedOnce = null;
		if (once != null) once();
	}

	// Adds the tweener to the object if it has none, and sets its duration.
	protected static T Prepare<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mForward = true;
		return comp;
	}
}
