/*
 * Hides a panel by playing its tweens in the target group. OnFadeAnimationComplete on the panel's
 * UIPanelManager is set as the finish callback. If no tweener in that group exists on the panel or
 * its children, the panel's alpha is faded to 0 unless keepEnabled is set, and completion is
 * reported at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITweenerPopTransition : UITweenerTransition
{
	protected override void Transition()
	{
		UIPanelManager parentPanel = currentPanel.GetComponent<UIPanelManager>();
			
		EventDelegate onPush = new EventDelegate( parentPanel, "OnFadeAnimationComplete" );
		List<EventDelegate> pushedCallBack = new List<EventDelegate>();
		pushedCallBack.Add( onPush );
		
		UIPlayTween pt = FindPlayTweenOfGroup( targetGroup );
		pt.onFinished = pushedCallBack;
		if ( HasTweenersOfGroup( targetGroup, true ) ){
			pt.Play( true );
		}else{
			// there is no sub panel to fade out
			if (parentPanel.keepEnabled == false)
			{
				DefaultTransition(); // force a transition if HasTweenersOfGroup doesn't exist
			}
			parentPanel.SendMessage ("OnFadeAnimationComplete");
		}
	}
	protected override void DefaultTransition()
	{
		// The duration is one frame's real-time delta, so the fade is almost instant.
		TweenAlpha.Begin( currentPanel.gameObject, RealTime.deltaTime, 0f );
	}
}
