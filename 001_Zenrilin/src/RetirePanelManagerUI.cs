/*
 * Retire panel whose lifecycle methods are empty or just call the base, so UIPanelManager handles
 * all its input.
 */
using Assets.Common.Scripts;
using UnityEngine;

public class RetirePanelManagerUI : UIPanelManager
{
	/// <summary>
	/// Because it is public, Unity serializes this field and the inspector can override 3f. No
	/// member here uses it.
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
