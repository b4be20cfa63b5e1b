using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The black screen that covers scene changes ("UI_Panel_FadeInOut" in the shared UI, depth
/// 1100). A fade darkens fadeSprite to black, runs its first callback once the screen is fully
/// black, lightens it again and runs the second callback once the screen is fully clear; then the
/// panel leaves the rack. With isStop the screen stays black after the first callback until
/// FadeEnd is called, so a scene can finish loading unseen. The fade counts real time, so it also
/// runs while a battle has stopped the game's time.
/// </summary>
public class FadeInOutPanelManagerUI : UIPanelManager
{
	[SerializeField]
	private UIWidget fadeSprite;

	/// <summary>
	/// Seconds from clear to black, and again from black to clear.
	/// </summary>
	[SerializeField]
	private float fadeTime = 0.3f;

	/// <summary>
	/// True from the start of a fade until the screen is clear again.
	/// </summary>
	[HideInInspector]
	public bool fading_flg;

	private Action fadeInAction;

	private bool isStop;

	private readonly List<Action> addComplete = new List<Action>();

	/// <summary>
	/// A panel that is not fading starts clear. A running fade keeps its darkness, so that
	/// FadeStartContinue can go on from it.
	/// </summary>
	public void Init()
	{
		if (!fading_flg)
		{
			fadeSprite.alpha = 0f;
		}
	}

	/// <summary>
	/// Fades from clear: fadeOutAction runs when the screen is black, fadeInAction when it is clear
	/// again.
	/// </summary>
	public void FadeStart(Action fadeOutAction, Action fadeInAction, bool isStop)
	{
		fadeSprite.alpha = 0f;
		Begin(fadeOutAction, fadeInAction, isStop);
	}

	/// <summary>
	/// Like FadeStart, but goes on from the present darkness: on a screen that is already black,
	/// fadeOutAction runs at once and nothing flashes.
	/// </summary>
	public void FadeStartContinue(Action fadeOutAction, Action fadeInAction, bool isStop)
	{
		Begin(fadeOutAction, fadeInAction, isStop);
	}

	/// <summary>
	/// Lets a fade started with isStop clear the screen. Without a held fade it does nothing.
	/// </summary>
	public void FadeEnd()
	{
		isStop = false;
	}

	/// <summary>
	/// Clears the screen at once and drops the fade with its callbacks, so that an error dialog
	/// can be seen.
	/// </summary>
	public void NoActive()
	{
		StopAllCoroutines();
		fading_flg = false;
		isStop = false;
		fadeInAction = null;
		addComplete.Clear();
		fadeSprite.alpha = 0f;
		if (isActive)
		{
			sceneUI.Remove<FadeInOutPanelManagerUI>(this, 2);
		}
	}

	/// <summary>
	/// Runs action once the present fade has cleared the screen, after its own callback.
	/// </summary>
	public void SetAddComplete(Action action)
	{
		addComplete.Add(action);
	}

	/// <summary>
	/// A fade started over a running one replaces it, but the earlier second callback still runs
	/// when the screen is clear.
	/// </summary>
	private void Begin(Action fadeOutAction, Action fadeInAction, bool isStop)
	{
		StopAllCoroutines();
		if (!fading_flg)
		{
			this.fadeInAction = null;
		}
		this.fadeInAction += fadeInAction;
		this.isStop = isStop;
		fading_flg = true;
		StartCoroutine(Fade(fadeOutAction));
	}

	private IEnumerator Fade(Action fadeOutAction)
	{
		yield return StartCoroutine(ChangeAlpha(1f));
		if (fadeOutAction != null)
		{
			fadeOutAction();
		}

		while (isStop)
		{
			yield return null;
		}

		yield return StartCoroutine(ChangeAlpha(0f));
		fading_flg = false;

		Action action = fadeInAction;
		fadeInAction = null;
		if (action != null)
		{
			action();
		}
		List<Action> completes = new List<Action>(addComplete);
		addComplete.Clear();
		foreach (Action complete in completes)
		{
			complete();
		}

		// Off the rack, the panel no longer catches the touches meant for the panels below.
		sceneUI.Remove<FadeInOutPanelManagerUI>(this, 2);
	}

	/// <summary>
	/// A part of the way takes its part of fadeTime, e.g. half of it from half darkness.
	/// </summary>
	private IEnumerator ChangeAlpha(float to)
	{
		float from = fadeSprite.alpha;
		float duration = Mathf.Abs(to - from) * fadeTime;
		float start = Time.realtimeSinceStartup;
		float elapsed = 0f;
		while (elapsed < duration)
		{
			fadeSprite.alpha = Mathf.Lerp(from, to, elapsed / duration);
			yield return null;
			elapsed = Time.realtimeSinceStartup - start;
		}
		fadeSprite.alpha = to;
	}
}
