/*
 * Loss panel popped by the continue and confirm dialogs through Pop<LoosePanelManagerUI>(2). It
 * has no logic of its own, and every event goes to UIPanelManager.
 */
using Assets.Common.Scripts;
using UnityEngine;

public class LoosePanelManagerUI : UIPanelManager
{
	/// <summary>
	/// This is public and serialized by Unity, so the inspector value replaces 3f. This class never
	/// reads it.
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
