/*
 * Debug hook that finds the sub panel by object name, sets pushImmediately and makes it fully
 * opaque.
 */
using UnityEngine;

public class ContranctSubPanelDebug : MonoBehaviour {

	public void EventStart(){

		ContranctSubPanelManagerUI ui = GameObject.Find("UI_Panel_ContranctSub").GetComponent<ContranctSubPanelManagerUI>();
		UIPanel panel = GameObject.Find("UI_Panel_ContranctSub").GetComponent<UIPanel>();

		ui.pushImmediately = true;
		panel.alpha = 1.0f;

	}
}
