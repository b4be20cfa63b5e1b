// Stand-in for the FingerGestures input plug-in: the recognizers, raycaster and gesture objects keep what is set; no touch input comes.
using UnityEngine;

public class FingerGestures
{
	public enum SwipeDirection { Right, Left }
}

public class ScreenRaycaster : MonoBehaviour
{
	public Camera[] Cameras = new Camera[0];
}

public class GestureRecognizer : MonoBehaviour
{
	public ScreenRaycaster Raycaster;
}

public class TapRecognizer : GestureRecognizer
{
}

public class SwipeRecognizer : GestureRecognizer
{
}

public class LongPressRecognizer : GestureRecognizer
{
}

/// <summary>What a recognizer sends with its message (OnTap, OnSwipe, OnLongPress).</summary>
public class Gesture
{
	public RaycastHit Hit { get; set; }
	public Vector2 StartPosition { get; set; }
}

public class TapGesture : Gesture
{
}

public class SwipeGesture : Gesture
{
	public FingerGestures.SwipeDirection Direction { get; set; }
}

public class LongPressGesture : Gesture
{
}

/// <summary>Pinch-to-scale toolbox component.</summary>
public class TBPinchToScale : MonoBehaviour
{
	public float ScaleAmount = 1f;
	public float IdealScaleAmount = 1f;
}
