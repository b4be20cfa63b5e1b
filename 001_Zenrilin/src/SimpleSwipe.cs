using UnityEngine;

/// <summary>
/// Hands the swipes that FingerGestures reports to this object (OnSwipe) to onLeft or onRight by
/// their direction.
/// </summary>
[RequireComponent( typeof( ScreenRaycaster ) )]
[RequireComponent( typeof( SwipeRecognizer ) )]
public class SimpleSwipe : MonoBehaviour
{
	public delegate void SwipeEvent( SwipeGesture gesture );

	public SwipeEvent onLeft;
	public SwipeEvent onRight;

	public void ResetOnEvent()
	{
		onLeft = null;
		onRight = null;
	}

	void OnSwipe( SwipeGesture gesture )
	{
		if ( gesture.Direction == FingerGestures.SwipeDirection.Left )
		{
			if ( onLeft != null )
			{
				onLeft( gesture );
			}
		}
		else if ( gesture.Direction == FingerGestures.SwipeDirection.Right )
		{
			if ( onRight != null )
			{
				onRight( gesture );
			}
		}
	}
}
