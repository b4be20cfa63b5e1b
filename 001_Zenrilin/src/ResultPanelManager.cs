/*
 * Result panel that adds no behaviour of its own: empty lifecycle methods, and every widget event
 * is passed to UIPanelManager unless the widget's name is empty.
 */
using UnityEngine;
using DG.Tweening;

public class ResultPanelManager : UIPanelManager {
	protected override void Awake () {
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
		// An empty-named widget is ignored here; every other name reaches the base handler.
		case "":
			break;
		default:
			base.HandleButton(caller);
			break;
		}
	}

	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
		switch (caller.name)
		{
		case "":
			break;
		default:
			base.HandleSlider(caller);
			break;
		}
	}

	protected override void HandleToggle(UIWidgetActionToggle caller)
	{
		switch (caller.name)
		{
		case "":
			break;
		default:
			base.HandleToggle(caller);
			break;
		}
	}
}
