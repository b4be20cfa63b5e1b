// Stand-in for NGUI's UIPlayTween: plays the tweeners of a group on a target and calls back when all have finished.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;
	public bool includeChildren;
	public bool resetOnPlay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	int mActive;

	// Plays the group's tweeners on the target (and its active children when includeChildren);
	// each ends at once, and the callbacks run when the last of them has finished, a frame later.
	// With no tweener to play they run at once. An inactive target plays nothing.
	public void Play(bool forward)
	{
		GameObject go = tweenTarget == null ? gameObject : tweenTarget;
		if (!go.activeInHierarchy) return;

		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		List<UITweener> group = new List<UITweener>();
		foreach (UITweener tw in tweens)
		{
			if (tw.tweenGroup == tweenGroup) group.Add(tw);
		}

		mActive = group.Count;
		if (mActive == 0)
		{
			OnFinished();
			return;
		}
		foreach (UITweener tw in group)
		{
			if (resetOnPlay) tw.ResetToBeginning();
			tw.onFinishedOnce = OnTweenFinished;
			tw.Play(forward);
		}
	}

	void OnTweenFinished()
	{
		if (--mActive == 0) OnFinished();
	}

	void OnFinished()
	{
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}
}
