/*
 * Pauses the Unity editor whenever the P key goes down, for debugging.
 */
using UnityEngine;


public class CellPhoneDebugMenu : MonoBehaviour
{
    public CellPhoneChangePanelManager debug_cell_phone;


    void Update()
    {
        // デバッグ一時停止
        if(Input.GetKeyDown(KeyCode.P))
        {
            Debug.Break();
        }
    }
}
