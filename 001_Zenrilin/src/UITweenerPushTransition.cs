/*
 * Shows a panel. It first moves the panel to its parent's position and makes sure an alpha tween
 * to 1 exists, then plays the target group's tweens with OnFadeAnimationComplete on the panel's
 * UIPanelManager as the finish callback. If the group has no tweeners, the panel fades in directly
 * and completion is reported immediately.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITweenerPushTransition : UITweenerTransition
{
	protected override void Transition()
	{
		// Tweenアニメーションを動作させる前にサブパネルを親の位置へ移動させている
		currentPanel.transform.position = currentPanel.transform.parent.transform.position;

		UIPanelManager parentPanel = currentPanel.GetComponent<UIPanelManager>();
			
		EventDelegate onPush = new EventDelegate( parentPanel, "OnFadeAnimationComplete" );
		List<EventDelegate> pushedCallBack = new List<EventDelegate>();
		pushedCallBack.Add( onPush );
		
		UIPlayTween pt = FindPlayTweenOfGroup( targetGroup );
		pt.onFinished = pushedCallBack;
		if ( HasTweenersOfGroup( targetGroup, true ) ){
			// Only the first TweenAlpha on the panel object itself is checked, so an alpha tween
			// on a child still causes the default one to be added.
			if( HasAlphaTweenerOfGroup( targetGroup ) == false )
			{	// check that panel has mandatory alpha tweener

				DefaultTransition();	// add a tweener if it is missing
			}

			pt.Play( true );
		}else{
			DefaultTransition();
			parentPanel.SendMessage ("OnFadeAnimationComplete");
		}
	}
	protected override void DefaultTransition()
	{
		// Fades to full alpha over one frame's real-time delta.
		TweenAlpha.Begin( currentPanel.gameObject, RealTime.deltaTime, 1f );
	}
}
