using UnityEngine;

public class UIWidgetActionToggle : UIWidgetAction
{
	public bool currentValue {
		get { return toggle.value;}
	}

	private UIToggle toggle;

	/// <summary>
	/// Subscribes to the toggle's onChange once, so every later change of its value is reported to
	/// the panel, whatever made the change.
	/// </summary>
	protected override void Start()
	{
		base.Start();

		// Access the toggle parent to track its value
		toggle = GetComponentInParent<UIToggle>();
		toggle.onChange.Add( new EventDelegate( this, "ValueChange" ) );
	}

	private void ValueChange()
	{
		if( muted == false ){
			PlaySound();
		}
		NotifyParent();
	}
}
