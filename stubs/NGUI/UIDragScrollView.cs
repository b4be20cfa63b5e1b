// Stand-in for NGUI's UIDragScrollView: would hand drags to its scroll view; nothing drags here.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
