/*
 * Debug hook that makes the contract panel visible at once by setting pushImmediately and raising
 * its alpha to fully opaque.
 */
using UnityEngine;

public class ContractPanelDebug : MonoBehaviour {
	public void EventStart()
	{
		ContractPanelManager contractPanel = GameObject.Find("UI_Panel_Contract").GetComponent<ContractPanelManager>();
		UIPanel childPanel = GameObject.Find("UI_Panel_Contract").GetComponent<UIPanel>();
		contractPanel.pushImmediately = true;
		childPanel.alpha = 1;
	}
}
