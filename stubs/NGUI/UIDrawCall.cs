// Stand-in for NGUI's UIDrawCall: the render batch of a panel; none is ever made, as nothing is drawn.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public int finalRenderQueue;
	public Material baseMaterial;
	public Material dynamicMaterial;

	public static void ReleaseInactive()
	{
	}
}
