// Stand-in for NGUI's UIScrollView: keeps its settings, scroll bars and drag callbacks; nothing drags, and ResetPosition moves it back to where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public enum ShowCondition
	{
		Always,
		OnlyIfNeeded,
		WhenDragging,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onStoppedMoving;

	bool mStarted;
	Vector3 mStartPosition;
	Vector2 mStartClipOffset;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	void Awake()
	{
		Remember();
	}

	void Remember()
	{
		mStarted = true;
		mStartPosition = transform.localPosition;
		UIPanel p = panel;
		if (p != null) mStartClipOffset = p.clipOffset;
	}

	// Scrolls back to the start: the position and clip offset the view had when it woke.
	public void ResetPosition()
	{
		if (!mStarted) Remember();
		transform.localPosition = mStartPosition;
		UIPanel p = panel;
		if (p != null) p.clipOffset = mStartClipOffset;
	}
}
