// Stand-in for NGUI's UIAtlas: a sprite atlas, referenced by sprites only.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
