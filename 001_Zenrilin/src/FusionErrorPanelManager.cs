/*
 * Error dialog showing a message and copies of up to icons.Length character icons. Awake records
 * the background height. Init sets the icons and text, grows the window by the message's printed
 * height, then switches the child anchors off for one frame so they re-lay out to the new size.
 * Button_1 closes the panel.
 */
using UnityEngine;
using System.Collections;
using Zenrilin.Core.ViewModel.Master;
using System.Collections.Generic;

public class FusionErrorPanelManager : UIPanelManager {

	[SerializeField]
	private UISprite backGroundSprite;

	[SerializeField]
	private CharacterIconTap[] icons;

	[SerializeField]
	private UIGrid iconGrid;

	[SerializeField]
	private UILabel messageLabel;

	private int defaultWindowHeight;

	/// <summary>
	/// Stores the icons passed to Init; the code shown here reads them only while filling the
	/// slots.
	/// </summary>
	private CharacterIconTap[] targetIcons;

	#region 初期化
	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake() {
		base.Awake();
		// Captured once in Awake, so repeated Init calls add the message height to the original
		// size instead of stacking.
		defaultWindowHeight = backGroundSprite.height;
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
	#endregion

	protected override void HandleButton(UIWidgetActionButton caller) {
		switch(caller.name) {
		case "Button_1":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			sceneUI.Pop(2);
			break;
		default:
			base.HandleButton(caller);
			break;
		}
	}

	protected override void HandleSlider(UIWidgetActionSlider caller) {
		switch(caller.name) {
		case "":
			break;
		default:
			base.HandleSlider(caller);
			break;
		}
	}

	protected override void HandleToggle(UIWidgetActionToggle caller) {
		switch(caller.name) {
		case "":
			break;
		default:
			base.HandleToggle(caller);
			break;
		}
	}

	public void Init(string message, CharacterIconTap[] targetIcons) {
		this.targetIcons = targetIcons;

		// Targets beyond icons.Length are dropped, and slots without a target are hidden.
		for(int i = 0; i < icons.Length ; i++) {
			if(i < targetIcons.Length) {
				icons[i].gameObject.SetActive(true);
				icons[i].Init(targetIcons[i]);
			} else {
				icons[i].gameObject.SetActive(false);
			}
		}

		// Repositioning after the visibility changes lets the grid close gaps left by hidden
		// icons.
		iconGrid.Reposition();
		
		messageLabel.text = message;
		// Example: a default height of 200 and a message printed 60 high give a background of 260.
		int height = defaultWindowHeight + (int)messageLabel.printedSize.y;
		backGroundSprite.height = height;
		StartCoroutine(Reposition());
	}

	private IEnumerator Reposition() {
		UIAnchor[] anchors = gameObject.GetComponentsInChildren<UIAnchor>();
		foreach(var anchor in anchors) {
			anchor.gameObject.SetActive(false);
		}
		// The anchors stay off until the end of the frame, then come back on after the new height
		// has taken effect.
		yield return new WaitForEndOfFrame();
		foreach(var anchor in anchors) {
			anchor.gameObject.SetActive(true);
		}
	}
}
