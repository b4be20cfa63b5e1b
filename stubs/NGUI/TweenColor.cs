// Stand-in for NGUI's TweenColor: tweens the colour of the object's widget.
using UnityEngine;

/// <summary>
/// Sets widget colour straight to from or to; NGUI eases over duration.
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;
	Color mValue = Color.white;

	Color value
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return mWidget != null ? mWidget.color : mValue;
		}
		set
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			mValue = value;
			if (mWidget != null) mWidget.color = value;
		}
	}

	protected override void Apply(bool atEnd)
	{
		value = atEnd ? to : from;
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Prepare<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		comp.Play(true);
		return comp;
	}
}
