using UnityEngine;

/*
 * Do NOT use this script directly.
 * It is an abstract base class for setting up popup windows during runtime.
 * EXAMPLES of functioning subclasses might be found in UIPopupManagerSimple.cs and UIPopupManagerDouble.cs
 */
public abstract class UIPopupManager : UIPanelManager
{
	#region Public Variables
	public Transform   background;
	public UILabel     header;
	public UILabel     message;
	public UIWidgetActionButton[] buttons;
	#endregion

	#region Protected Methods
	protected UIPopupManager() { }
	#endregion

	#region Virtual Methods
	/// <summary>
	/// Places the background widget at the rect's min corner with z = 1 and sizes it to the rect.
	/// The fractional part of the width and height is dropped by the int cast.
	/// </summary>
	protected virtual void DrawRectBackground( Rect rect )
	{
		background.localPosition = Vector3.zero;

		background.localPosition = new Vector3( rect.xMin, rect.yMin, 1.0f );
		var backgroundWidget = background.GetComponent<UIWidget>();
		backgroundWidget.width  = (int) rect.width;
		backgroundWidget.height = (int) rect.height;
	}
	#endregion

	#region Helper Methods
	/// <summary>
	/// Each button needs a child UILabel, a child named "Background" carrying a UIWidget, and a
	/// BoxCollider. Example: a 100x20 label gives a 150x28 button and collider.
	/// </summary>
	protected void AutoResizeRectButtons( UIWidgetActionButton[] buttons )
	{
		for ( int i = 0; i < buttons.Length; i++ )
		{
			//Calculate size of label
			Vector2 label = buttons[i].GetComponentInChildren<UILabel>().localSize;

			//Resize button to fit label content
			UIWidget button = buttons[i].GetComponentInGivenChild<UIWidget>( "Background", true);
			button.width  = (int) ( label.x * 1.5f );
			button.height = (int) ( label.y * 1.4f );

			//Resize boxCollider to fit button
			var collider = buttons[i].collider as BoxCollider;
			// The collider depth is 0, so it only matches the background's 2D area.
			collider.size = new Vector3( button.width, button.height, 0f );
		}
	}
	#endregion
}
