/*
 * Base classes for panel transitions. Execute stores the panel and the tween group, then calls the
 * subclass's Transition. The helpers find or create the UIPlayTween for a group and look for
 * tweeners of a group on the panel, optionally including its children.
 */
using UnityEngine;

public abstract class UITransition
{
	public abstract void Execute( UIPanel panel, int targetGroup );

	protected abstract void Transition();
	protected abstract void DefaultTransition();
}

public abstract class UITweenerTransition : UITransition
{
	public UIPanel currentPanel;
	public int  targetGroup;
	
	public override void Execute( UIPanel panel, int targetGroup )
	{
		this.targetGroup = targetGroup;

		currentPanel = panel;
		
		Transition();
	}
	
	protected UIPlayTween FindPlayTweenOfGroup( int group )
	{

		// The first UIPlayTween on the panel with a matching group is used. If none matches, a new
		// one is added that targets the panel itself. In both cases includeChildren and
		// resetOnPlay are switched on, so the tween replays from the start across the children.
		UIPlayTween[] pt = currentPanel.GetComponents<UIPlayTween>();
		UIPlayTween thisOne = null;
		for( int i = 0; i < pt.Length; i++ )
		{
			if( pt[i].tweenGroup == group ){
				thisOne = pt[i];
				break;
			}
		}
		
		if ( thisOne == null ) {
			thisOne = AddDefaultPlayTween();
		}
		thisOne.includeChildren = true;
		thisOne.resetOnPlay = true;
		return thisOne;
	}

	
	private UIPlayTween AddDefaultPlayTween()
	{
		GameObject newGO = currentPanel.gameObject;
		UIPlayTween pt = newGO.AddComponent<UIPlayTween>();
		// The group comes from the field that Execute sets; the callers shown pass that same value
		// to FindPlayTweenOfGroup.
		pt.tweenGroup = this.targetGroup;
		pt.tweenTarget = newGO;
		return pt;
	}
	
	protected bool HasTweenersOfGroup( int group, bool includeChildren )
	{
		UITweener[] ts;
		if ( includeChildren == false )
		{
			ts = currentPanel.GetComponents<UITweener>();
		} else {
			ts = currentPanel.GetComponentsInChildren<UITweener>(); 
		}
		// Returns true at the first tweener whose group matches. An empty array, or no match,
		// returns false.
		if (ts.Length > 0) {
			for( int i = 0; i < ts.Length; i++) {
				if (ts[i].tweenGroup == group) {
					return true; 
				}
			}
		}
		return false;
	}

	protected bool	HasAlphaTweenerOfGroup( int group )
	{
		TweenAlpha alpha = currentPanel.GetComponent<TweenAlpha>();

		return alpha != null && alpha.tweenGroup == group;
	}
}
