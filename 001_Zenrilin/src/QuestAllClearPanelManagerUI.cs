/*
 * Dialog whose OK button plays the push sound and calls sceneUI.Pop(2). Other buttons, sliders and
 * toggles go to the base handler, except slider and toggle callers with an empty name, which are
 * ignored.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Quest;
using static ZenrilinCode;

public class QuestAllClearPanelManagerUI : UIPanelManager
{
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	protected override void HandleButton(UIWidgetActionButton caller){
		var name = caller.name;
		switch(name){
		case "OK":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			sceneUI.Pop(2);
			break;
		default :
			base.HandleButton(caller);
			break;
		}
	}
	
	protected override void HandleSlider(UIWidgetActionSlider caller){
		var name = caller.name;
		switch(name){
		case "":
			break;
		default :
			base.HandleSlider(caller);
			break;
		}
	}
	
	protected override void HandleToggle(UIWidgetActionToggle caller){
		var name = caller.name;
		switch(name){
		case "":
			break;
		default :
			base.HandleToggle(caller);
			break;
		}
	}

	protected override void Awake ()
	{
		base.Awake ();
	}
}
