/*
 * A UIPanelManager that keeps the base Awake by calling it. A button named btn_fold is ignored,
 * while every other button, slider and toggle goes to the base handlers.
 */
using UnityEngine;

public class TemplatePanelManagerUI : UIPanelManager {
	// Use this for initialization
	protected override void Awake () {
		
		// Calling base.Awake keeps the base class's setup, which the empty override would
		// otherwise skip.
		base.Awake();
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	protected override void HandleButton(UIWidgetActionButton caller) {
		switch (((Object)caller).name) {
		case "btn_fold":
			break;
		default:
			base.HandleButton(caller);
			break;
		}
	}
	
	protected override void HandleSlider(UIWidgetActionSlider caller) {
		switch (((Object)caller).name) {
		default:
			base.HandleSlider(caller);
			break;
		}
	}
	
	protected override void HandleToggle(UIWidgetActionToggle caller) {
		switch (((Object)caller).name) {
		default:
			base.HandleToggle(caller);
			break;
		}
	}
}
