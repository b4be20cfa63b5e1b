// Stand-in for NGUI's TweenPosition: tweens the object's local position.
using UnityEngine;

/// <summary>
/// Jumps local position to from or to; NGUI eases it.
/// </summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void Apply(bool atEnd)
	{
		value = atEnd ? to : from;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Prepare<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		comp.Play(true);
		return comp;
	}
}
