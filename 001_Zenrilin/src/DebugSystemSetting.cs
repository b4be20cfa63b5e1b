/*
 * Forces the system settings panel to show at full alpha, then sets its event and stamina toggles
 * from PlayerPrefs. A stored 1 means on; any other value, including 0 returned for a missing key,
 * means off.
 */
using UnityEngine;

public class DebugSystemSetting : MonoBehaviour
{
	private ChangeToggle	Toggle_Event;
	private ChangeToggle	Toggle_Stamina;

    public void EventStart()
    {
        SystemSettingPanelManager obj_Script  = GameObject.Find("UI_Panel_SystemSetting").GetComponent<SystemSettingPanelManager>();
        UIPanel                   obj_UIPanel = GameObject.Find("UI_Panel_SystemSetting").GetComponent<UIPanel>               ();

        obj_Script.pushImmediately = true;
        obj_UIPanel.alpha          = 1.0f;

		GameObject o = GameObject.Find("Toggle_Event");
		Toggle_Event = o.GetComponent<ChangeToggle>();
		Toggle_Event.Init(( PlayerPrefs.GetInt("EventSet") == 1 ) ? true : false);
		
		o = GameObject.Find("Toggle_Stamina");
		Toggle_Stamina = o.GetComponent<ChangeToggle>();
		Toggle_Stamina.Init(( PlayerPrefs.GetInt("StaminaSet") == 1 ) ? true : false);
    }
}
