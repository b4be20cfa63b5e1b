/*
 * Base class for widgets that report to a UIPanelManager. Start uses the assigned manager, or else
 * the nearest parent one, and registers with it, handing over onWidgetEvent by ref for the manager
 * to fill. Subclasses call NotifyParent to raise that event and PlaySound for effects. A widget
 * with no manager is tinted black and its collider is disabled.
 */
using UnityEngine;

public abstract class UIWidgetAction : ExtendedMonoBehaviour
{
	public UIPanelManager parent;
	public AUDIO_SFX      clip;
	public bool           muted;
	public bool			  dontNotifyParent;
	public object[]       args;
	private System.Action<UIWidgetAction> onWidgetEvent;

	protected UIWidgetAction() {}

	protected virtual void Start()
	{
		if ( parent == null ) {
			parent = GetComponentInParent<UIPanelManager>();
		}

		if ( parent != null ) {
			RegisterToPanel();
		}else{
			ParentNotFound();
			
			// Tint black and disable to show that the widget is broken.
			TweenColor.Begin( gameObject, 0f, Color.black );
			EnableWidget( false );
		}
	}

	public void RegisterToPanel()
	{
		// onWidgetEvent is passed by ref so the manager can set the delegate that NotifyParent
		// later invokes.
		parent.RegisterWidget( this, ref onWidgetEvent );
	}
	public void RegisterToPanel( UIPanelManager pm )
	{
		parent = pm;
		RegisterToPanel();
	}
	public void UnregisterFromPanel()
	{
		parent.UnregisterWidget( name );
		// Clears the delegate and the parent, so a later NotifyParent only logs the warning.
		onWidgetEvent = null;
		parent = null;
	}

	public virtual void EnableWidget ( bool enable )
	{
		collider.enabled = enable ? true : false;
	}

	protected void NotifyParent()
	{
		// dontNotifyParent suppresses the event entirely. When there is no parent, only the
		// warning is logged.
		if ( dontNotifyParent == false ) {
			if ( parent != null ) 
			{
				onWidgetEvent.Invoke( this );
			}
			else
			{
				ParentNotFound();
			}
		}
	}

	protected void PlaySound()
	{
		PlaySound( clip );
	}
	
	protected void PlaySound( AUDIO_SFX the_clip ){
		// AUDIO_SFX.NONE plays nothing.
		if( the_clip != AUDIO_SFX.NONE) 
		{
			Singleton<AudioManager>.Instance.PlaySFX( the_clip, true );
		}
	}

	private void ParentNotFound()
	{
		Debug.LogWarning( "Parent panel manager not found for " + name + ". Disabling the button..." );
	}
}
