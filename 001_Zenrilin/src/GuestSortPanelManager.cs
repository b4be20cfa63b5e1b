/*
 * Sort dialog for the guest list. Init loads the stored guest sort type into the sort window.
 * Cancel plays the back sound and pops the dialog. Sort stores the selected type and
 * re-initializes the guest select panel only if the type changed. Sliders and toggles go to the
 * base handler, except callers with an empty name, which are ignored.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Quest;
using static ZenrilinCode;
using Zenrilin.Core.ViewModel.User;

public class GuestSortPanelManager : UIPanelManager
{
	public SortWindow sortWindow;

	protected override void Awake ()
	{
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override void HandleButton(UIWidgetActionButton caller){

		SortWindow.SortType selectSortType;

		var name = caller.name;
		switch(name){
		case "Button_Cancel":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
			//棄却処理
			sceneUI.Pop(2);
			break;
		case "Button_Sort":
			//決定処理
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			selectSortType = sortWindow.GetSelectSortType();
			// An unchanged choice skips the rebuild, and the dialog pops either way.
			if(Singleton<SystemManager>.Instance.GuestSortType != selectSortType){
				Singleton<SystemManager>.Instance.GuestSortType = selectSortType;
				// The guest select panel must already be on the scene UI stack, because Find's
				// result is used directly.
				sceneUI.Find<GuestSelectPanelManager>("UI_Panel_GuestSelect").Init();
			}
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

	//ソートウインドウを初期化するメソッド
	public void Init(){
		sortWindow.Init(Singleton<SystemManager>.Instance.GuestSortType);
	}
}
