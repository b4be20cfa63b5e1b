/*
 * Boss-wave panel that adds nothing to UIPanelManager: Awake only calls the base, Start and Update
 * are empty, and input names the switches don't catch go to the base handlers.
 */
using Assets.Common.Scripts;
using UnityEngine;

public class BossWavePanelManagerUI : UIPanelManager
{
	/// <summary>
	/// Public, so a value set in the Unity inspector overrides the 1f default; no code in this
	/// class reads it.
	/// </summary>
	public float lenghtAnimation = 1f;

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
