/*
 * Shows the cell phone change panel: finds it by name, sets pushImmediately, makes the panel fully
 * opaque and resets its press-event toggles.
 */
using UnityEngine;

public class CellPhoneDebug : MonoBehaviour
{
    public void EventStart()
    {
        // Unity's Find only sees active objects, so the panel must be active or this throws.
        CellPhoneChangePanelManager cell_phone = GameObject.Find("UI_Panel_CellPhoneChange").GetComponent<CellPhoneChangePanelManager>();
        UIPanel p = GameObject.Find("UI_Panel_CellPhoneChange").GetComponent<UIPanel>();
        cell_phone.pushImmediately = true;
        p.alpha = 1.0f;
        cell_phone.GetComponent<CellPhonePressEvent>().Init();
    }
}
