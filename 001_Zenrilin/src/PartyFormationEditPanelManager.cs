/*
 * Panel whose three handlers return early for an empty caller name and pass every other caller to
 * the UIPanelManager base. Awake is overridden with an empty body.
 */
using UnityEngine;

public class PartyFormationEditPanelManager : UIPanelManager {


	protected override void Awake () {
	}

	private void Start () {

	}

	private void Update () {

	}

	protected override void HandleButton(UIWidgetActionButton caller) {
		switch (caller.name) {
		case "":
			return;
		}
		base.HandleButton(caller);
	}

	protected override void HandleSlider(UIWidgetActionSlider caller) {
		switch (caller.name) {
		case "":
			return;
		}
		base.HandleSlider(caller);
	}

	protected override void HandleToggle(UIWidgetActionToggle caller) {
		switch (caller.name) {
		case "":
			return;
		}
		base.HandleToggle(caller);
	}
}
