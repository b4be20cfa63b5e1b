/*
 * A button that plays its sound and notifies its panel manager. CLICK fires on click, PRESS fires
 * on press down, and WAIT fires 0.5 seconds after press down.
 */
using UnityEngine;

public class UIWidgetActionButton : UIWidgetAction
{
	public enum TOUCHTYPE{
		CLICK,
		PRESS,
		WAIT
	}
	
	public TOUCHTYPE eventType;
	
	public CellPhoneChangePanelManager cell_phone_change;
	
	void OnClick()
	{
		if( eventType == TOUCHTYPE.CLICK )
		{
			Execute();
		}
	}

	void OnPress( bool isDowm )
	{
		if( eventType == TOUCHTYPE.PRESS && isDowm != false )
		{
			Execute();
		}else if( eventType == TOUCHTYPE.WAIT ){
			if( isDowm ){
				// Cancelling first means a new press within 0.5 seconds restarts the delay instead
				// of queuing several Execute calls.
				CancelInvoke( "Execute" );
				Invoke( "Execute", 0.5f );
			}
		}
	}

	void Execute()
	{
		if( muted == false ){
			PlaySound();
		}
		NotifyParent();
	}
}
