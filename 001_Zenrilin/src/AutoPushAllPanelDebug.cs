using UnityEngine;

public class AutoPushAllPanelDebug : MonoBehaviour {

	public UIPanelManager[] uipanelManagers;
	/// <summary>
	/// Only active children are covered, because GetComponentsInChildren skips inactive objects by
	/// default.
	/// </summary>
	void Awake(){
		uipanelManagers = GetComponentsInChildren< UIPanelManager > ();
		foreach(UIPanelManager panel in uipanelManagers){
			Debug.Log("push");
			panel.pushImmediately = true;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
