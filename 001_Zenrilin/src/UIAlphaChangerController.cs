/*
 * Cross-fades UIAlphaChanger sets in an endless loop using iTween value tweens. ChangeStart resets
 * each changer to its first widget. The current widgets then fade from 1 to 0, every changer
 * advances its index, and the new widgets fade from 0 to 1. The loop then repeats until Stop is
 * called.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class UIAlphaChangerController : MonoBehaviour
{
	public List<UIAlphaChanger> changeObjects = new List<UIAlphaChanger>();

	public float changeTime = 1f;

	public iTween.EaseType tweenType = iTween.EaseType.linear;


	public void ChangeStart()
	{
		foreach (var item in this.changeObjects)
		{
			item.Init();
		}

		this.TweenValue(1f, 0f, changeTime, "FadeOutComplete");
	}

	private void TweenValue(float fromValue, float toValue, float time, string onComplete)
	{
		// Clears any running tween on this object first, so each phase starts alone rather than
		// overlapping the previous one.
		Stop();

		Hashtable ht = new Hashtable();

		ht.Add("from", fromValue);

		ht.Add("to", toValue);

		ht.Add("time", time);

		ht.Add("easetype", this.tweenType);

		// iTween calls UpdateValue by name on each step with the interpolated value, and calls the
		// completion method by name on oncompletetarget.
		ht.Add("onupdate", "UpdateValue");

		ht.Add("oncomplete", onComplete);

		ht.Add("oncompletetarget", this.gameObject);

		iTween.ValueTo(this.gameObject, ht);
	}

	private void UpdateValue(float value)
	{
		foreach (var changeObjects in this.changeObjects)
		{
			changeObjects.SetAlpha(value);
		}
	}

	private void FadeOutComplete()
	{
		foreach (var item in this.changeObjects)
		{
			item.AddIndex();
		}

		this.TweenValue(0f, 1f, changeTime, "FadeInComplete");
	}

	private void FadeInComplete()
	{
		this.TweenValue(1f, 0f, changeTime, "FadeOutComplete");
	}

	public void Stop()
	{
		iTween.Stop(this.gameObject);
	}

	public void Pause()
	{
		iTween.Pause(this.gameObject);
	}

	public void Resume()
	{
		iTween.Resume(this.gameObject);
	}
}
