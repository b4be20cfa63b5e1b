// Stand-in for NGUI's UIAnchor: places nothing, it only exists to be found and enabled.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
