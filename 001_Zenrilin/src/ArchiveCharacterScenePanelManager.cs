/*
 * Panel manager that adds no behavior. Awake, Start and Update are empty, and Awake skips the base
 * call. Each handler ignores a caller with an empty name and passes every other caller to the base
 * handler.
 */
using UnityEngine;

public class ArchiveCharacterScenePanelManager : UIPanelManager {
	// Use this for initialization
	protected override void Awake ()
	{
	}

	private void Start() {
	}
	
	// Update is called once per frame
	private void Update() {
	}
	protected override void HandleButton (UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
		case "":
			break;
		default:
			base.HandleButton (caller);
			break;
		}
	}
	
	protected override void HandleSlider (UIWidgetActionSlider caller)
	{
		switch (caller.name)
		{
		case "":
			break;
		default:
			base.HandleSlider (caller);
			break;
		}
	}
	
	protected override void HandleToggle (UIWidgetActionToggle caller)
	{
		switch (caller.name)
		{
		case "":
			break;
		default:
			base.HandleToggle (caller);
			break;
		}
	}
}
