using System;
using UnityEngine;

/// <summary>
/// Uses only buttons[0]; any other entries in the array still get resized when auto resize is on.
/// </summary>
public class UIPopupManagerSimple : UIPopupManager
{
	System.Action onClick;

	/// <summary>
	/// Builds the control caller.
	/// </summary>
	/// <param name="background">Background.</param>
	/// <param name="headerLabel">Header label.</param>
	/// <param name="bodyMessage">Body message.</param>
	/// <param name="onButtonClicked">On confirm button clicked.</param>
	/// <param name="buttonLabel">Optional Button label confirm, defaults to OK</param>
	/// <param name="buttonAutoResize">Optional If true, will auto resize buttons</param>
	public void Build( Rect background, string headerLabel, string bodyMessage, Action onButtonClicked, string buttonLabel = "OK", bool buttonAutoResize = false )
	{
		DrawRectBackground( background );

		header.text  = headerLabel;
		message.text = bodyMessage;

		buttons[0].GetComponentInChildren<UILabel>().text = buttonLabel;
		// Only the first button is wired to this popup. Other buttons keep their own parent.
		buttons[0].GetComponent<UIWidgetActionButton>().parent = this;
		if ( buttonAutoResize )
		{
			AutoResizeRectButtons( buttons );
		}

		this.onClick = onButtonClicked;
	}

	//NOTE: This is here as documentation and can be called from the inspector for a quick visual of the popup
	public void DEBUG_Build()
	{
		this.Build( new Rect ( 0, 0, 500, 400), "TestHeader", "Test Message", () => { Debug.Log ("Button clicked!"); }, "Click!", true );
	}

	/// <summary>
	/// A click is matched by name against buttons[0]. Anything else goes to the base panel
	/// handling.
	/// </summary>
	protected override void HandleButton(UIWidgetActionButton caller)
	{
		if ( caller.name == buttons[0].name )
		{
			onClick.Invoke();
		}
		else
		{
			base.HandleButton( caller);
		}
	}
}
