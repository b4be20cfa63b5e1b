/*
 * Panel manager template. Buttons are dispatched by name, and any name not matched goes to the
 * base handler.
 */
using UnityEngine;

public class UIPanelManagerTemplateScript : UIPanelManager
{
	protected override void Awake()
	{
		base.Awake();
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch( caller.name )
		{
		case "": break;

		default: base.HandleButton(caller); break;
		}
	}
}
