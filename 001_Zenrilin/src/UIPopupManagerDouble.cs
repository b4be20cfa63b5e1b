using System;
using UnityEngine;

/// <summary>
/// Needs at least two buttons: index 0 is confirm and index 1 is cancel.
/// </summary>
public class UIPopupManagerDouble : UIPopupManager
{
	System.Action onClick_OK;
	System.Action onClick_Cancel;

	/// <summary>
	/// Builds the control caller.
	/// </summary>
	/// <param name="background">Background.</param>
	/// <param name="headerLabel">Header label.</param>
	/// <param name="bodyMessage">Body message.</param>
	/// <param name="onConfirmButtonClicked">On confirm button clicked.</param>
	/// <param name="onCancelButtonClicked">On cancel button clicked.</param>
	/// <param name="buttonLabel_OK">Optional Button label confirm, defaults to OK</param>
	/// <param name="buttonLabel_Cancel">Optional Button label cancel, defaults to Cancel</param>
	/// <param name="buttonAutoResize">Optional If true, will auto resize buttons</param>
	public void Build( Rect background, string headerLabel, string bodyMessage, Action onConfirmButtonClicked, Action onCancelButtonClicked, string buttonLabel_OK = "OK", string buttonLabel_Cancel = "Cancel", bool buttonAutoResize = false )
	{
		DrawRectBackground( background );

		header.text  = headerLabel;
		message.text = bodyMessage;

		buttons[0].GetComponentInChildren<UILabel>().text = buttonLabel_OK;
		buttons[1].GetComponentInChildren<UILabel>().text = buttonLabel_Cancel;
		for ( int i = 0; i < buttons.Length; i++ )
		{
			// Points every button's parent at this popup, so their clicks reach HandleButton here.
			buttons[i].GetComponent<UIWidgetActionButton>().parent = this;
		}
		
		if ( buttonAutoResize )
		{
			AutoResizeRectButtons( buttons );
		}

		// Callbacks are stored last. A click that arrives before Build has run invokes a null
		// action.
		this.onClick_OK     = onConfirmButtonClicked;
		this.onClick_Cancel = onCancelButtonClicked;
	}

	//NOTE: This is here as documentation and can be called from the inspector for a quick visual of the popup
	public void DEBUG_Build()
	{
		this.Build( new Rect ( 0, 0, 500, 400), "TestHeader", "Test Message", () => { Debug.Log ("Button 1 clicked!"); }, () => { Debug.Log ("Button 2 clicked!"); }, "Click!", "Cancel", true );
	}

	/// <summary>
	/// Buttons are matched by GameObject name, so two buttons with the same name would both fire
	/// the confirm callback.
	/// </summary>
	protected override void HandleButton(UIWidgetActionButton caller)
	{
		if ( caller.name == buttons[0].name )
		{
			onClick_OK.Invoke();
		}
		else if ( caller.name == buttons[1].name )
		{
			onClick_Cancel.Invoke();
		}
		else
		{
			base.HandleButton( caller );
		}
	}
}
