using UnityEngine;

/// <summary>
/// The common base of the game's panels, scene controllers and widgets.
/// </summary>
public class ExtendedMonoBehaviour : MonoBehaviour
{
}
