/*
 * A popup list widget. A click plays the click sound and, the first time only, subscribes
 * OptionChange to the list's onChange. After that, each value change plays the selected sound and
 * notifies the panel manager.
 */
using UnityEngine;

public class UIWidgetActionPopupList : UIWidgetAction
{
	public string currentValue {
		get { return popupList.value;}
	}
	public int currentValueIndex {
		// IndexOf returns -1 when the current value is not among the items.
		get { return popupList.items.IndexOf( currentValue );}
	}

	public UIPopupList popupList;
	public AUDIO_SFX selected;

	private EventDelegate del;
	void OnClick()
	{
		if( muted == false ){
			PlaySound();
		}

		// keep track of the popup list value to notify the panel manager
		if ( del == null )
		{
			// The del check makes the subscription happen only once, however many times the widget
			// is clicked.
			del = new EventDelegate( this, "OptionChange" );
			popupList.onChange.Add( del );
		}
	}

	private void OptionChange()
	{
		if( muted == false ){
			PlaySound( selected );
		}
		NotifyParent();
	}
}
