// Stand-in for NGUI's TweenAlpha: tweens the alpha of the object's widget or panel.
using UnityEngine;

/// <summary>
/// Sets alpha straight to from or to; NGUI eases it over duration.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;
	float mValue = 1f;

	float value
	{
		get
		{
			if (mRect == null) mRect = GetComponent<UIRect>();
			return mRect != null ? mRect.alpha : mValue;
		}
		set
		{
			if (mRect == null) mRect = GetComponent<UIRect>();
			mValue = value;
			if (mRect != null) mRect.alpha = value;
		}
	}

	protected override void Apply(bool atEnd)
	{
		value = atEnd ? to : from;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Prepare<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.Play(true);
		return comp;
	}
}
