// Stand-in for NGUI's UIButton: referenced only, it does nothing.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
