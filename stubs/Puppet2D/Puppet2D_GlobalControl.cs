// Stand-in for Puppet2D's global control of a 2D rig: keeps the flip flag; nothing is drawn.
using UnityEngine;

public class Puppet2D_GlobalControl : MonoBehaviour
{
	public bool flip;
}
