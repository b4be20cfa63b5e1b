/*
 * Sort dialog: Init stores the starting sort type and a callback, Cancel closes it, and Sort
 * reports the chosen type back before closing.
 */
using System.Security.Cryptography;
using SpicyPixel.Threading;
using JsonFx.Json;
using System;

public class SongSortPanelManager : UIPanelManager {
	public SortWindow sortWindow;
	/// <summary>
	/// Set by Init; compared against the selection so an unchanged sort is not reported.
	/// </summary>
	SortWindow.SortType defaultType;
	Action<SortWindow.SortType> sortAction;
	protected override void Awake () {
		base.Awake ();
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		SortWindow.SortType type;

		switch (caller.name)
		{
		case "Button_Cancel":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
			sceneUI.Pop (2);
			break;
		case "Button_Sort":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			type = sortWindow.GetSelectSortType ();
			// The callback fires only when the type changed and one was given; e.g. starting at
			// type A and picking A just closes.
			if (defaultType != type && sortAction != null)
				sortAction(type);            

			sceneUI.Pop (2);
			break;
		default:
			base.HandleButton(caller);
			break;
		}
	}

	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
		switch (caller.name)
		{
		case "":
			break;
		default:
			base.HandleSlider(caller);
			break;
		}
	}

	protected override void HandleToggle(UIWidgetActionToggle caller)
	{
		switch (caller.name)
		{
		case "":
			break;
		default:
			base.HandleToggle(caller);
			break;
		}
	}

	/// <summary>
	/// Call before the user can press Sort, or defaultType keeps its enum default and no callback
	/// runs.
	/// </summary>
	public void Init(SortWindow.SortType type,Action<SortWindow.SortType> sortAction){
	
		this.defaultType = type;
		this.sortAction = sortAction;
		this.sortWindow.Init (this.defaultType);
	}
}
