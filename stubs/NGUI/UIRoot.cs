// Stand-in for NGUI's UIRoot: the UI is laid out at one pixel per unit.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static float GetPixelSizeAdjustment(GameObject go)
	{
		return 1f;
	}
}
