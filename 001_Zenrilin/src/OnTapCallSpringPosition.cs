/*
 * Re-enables the attached SpringPosition when a press is released, so the object springs back to
 * its target.
 */
using UnityEngine;

[RequireComponent(typeof(SpringPosition))]
public class OnTapCallSpringPosition : MonoBehaviour
{
    void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            SpringPosition sPos = this.gameObject.GetComponent<SpringPosition>();
            sPos.enabled = true;
        }
    }
}
