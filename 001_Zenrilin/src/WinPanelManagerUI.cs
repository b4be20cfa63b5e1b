/*
 * Victory panel with no handlers of its own, so UIPanelManager processes its buttons, sliders and
 * toggles.
 */
using Assets.Common.Scripts;
using UnityEngine;

public class WinPanelManagerUI : UIPanelManager
{
	/// <summary>
	/// Unity serializes this public field, so the scene value wins over 3f. It is unused within
	/// this class.
	/// </summary>
	public float lenghtAnimation = 3f;

	protected override void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
		case "":
			return;
		}
		base.HandleButton(caller);
	}

	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
		switch (caller.name)
		{
		case "":
			return;
		}
		base.HandleSlider(caller);
	}

	protected override void HandleToggle(UIWidgetActionToggle caller)
	{
		switch (caller.name)
		{
		case "":
			return;
		}
		base.HandleToggle(caller);
	}
}
