/*
 * Debug hook that shows the menu list panel at once by setting pushImmediately and full alpha.
 */
using UnityEngine;

public class MenuViewDebug : MonoBehaviour
{
	public void EventStart()
	{
		MenuListPanelManager menu = GameObject.Find("UI_Panel_MenuList").GetComponent<MenuListPanelManager>();
		UIPanel panel = GameObject.Find("UI_Panel_MenuList").GetComponent<UIPanel>();
		menu.pushImmediately = true;
		panel.alpha = 1;
	}
}
