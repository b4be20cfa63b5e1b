/*
 * Generic message dialog with one or two buttons and an optional note line, whose background
 * height is recomputed from the printed message. Awake measures the fixed parts of the window
 * once. Init sets the text, callbacks and button group and then resizes the window. HandleButton
 * routes Button_1 and Button_2 to the stored callbacks. Init must run after Awake, which fills the
 * two measurements it uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimplePanelManager : UIPanelManager
{
	[SerializeField]
	private UILabel messageLabel;

	[SerializeField]
	private UISprite backGroundSprite;

	[SerializeField]
	private UISprite filterSprite;

	[SerializeField]
	public GameObject singleButton;

	[SerializeField]
	public GameObject doubleButton;

	[SerializeField]
	private GameObject notesObject;

	private Action action1;

	private Action action2;

	private int defaultWindowHeight;

	private int notesHeight;

	protected override void Awake()
	{
		// Window height minus one line of message text, which is the part that does not depend on
		// the message.
		this.defaultWindowHeight = this.backGroundSprite.height - this.messageLabel.fontSize;
		Vector3 localPosition = this.doubleButton.transform.localPosition;
		// Top edges of the double button and the note sprites, each taken as position plus half
		// the height; their difference is the room the note takes.
		float num = localPosition.y + this.doubleButton.GetComponentInChildren<UISprite>().localSize.y / 2f;
		float num2 = this.notesObject.transform.localPosition.y + this.notesObject.GetComponentInChildren<UISprite>().localSize.y / 2f;
		this.notesHeight = (int)(num2 - num);
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		string name = caller.name;
		switch (name)
		{
		case "Button_1":
			this.action1.Invoke();
			return;
		case "Button_2":
			this.action2.Invoke();
			return;
		}
		base.HandleButton(caller);
	}

	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
		string name = caller.name;
		if (name != null && name == string.Empty)
		{
			return;
		}
		base.HandleSlider(caller);
	}

	protected override void HandleToggle(UIWidgetActionToggle caller)
	{
		string name = caller.name;
		if (name != null && name == string.Empty)
		{
			return;
		}
		base.HandleToggle(caller);
	}

	public void Init(string message)
	{
		// Single OK button whose callback removes this panel.
		this.Init(message, "OK", delegate
		{
			SceneController.sharedUI.Remove<SimplePanelManager>(SceneController.PopType.Fast);
		}, null, null, true, null);
	}

	public void Init(string message, string actionName1, Action action1, string actionName2 = null, Action action2 = null, bool usefilterSprite = true, string notesMessage = null)
	{
		this.messageLabel.text = message;
		// Example: defaultWindowHeight 300 and a message printed 90 high give 390; without a note
		// and with a notesHeight of 60, the window ends at 330.
		int num = this.defaultWindowHeight + (int)this.messageLabel.printedSize.y;
		this.action1 = action1;
		this.action2 = action2;
		// A null second label picks the single-button group; action2 is then whatever was passed,
		// null by default.
		if (actionName2 == null)
		{
			this.SetButtonGroup(true);
			this.SetButtonText(this.singleButton, actionName1, actionName2);
		}
		else
		{
			this.SetButtonGroup(false);
			this.SetButtonText(this.doubleButton, actionName1, actionName2);
		}
		if (notesMessage != null)
		{
			this.notesObject.SetActive(true);
			this.notesObject.GetComponentInChildren<UILabel>().text = notesMessage;
		}
		else
		{
			num -= this.notesHeight;
			this.notesObject.SetActive(false);
		}
		// The coroutine disables the anchors at once, before the height below is applied, and
		// re-enables them at the end of the frame so they re-anchor to the resized window.
		base.StartCoroutine(this.Reposition());
		this.backGroundSprite.height = num;
		this.filterSprite.gameObject.SetActive(usefilterSprite);
	}

	private IEnumerator Reposition()
	{
		UIAnchor[] anchors = base.gameObject.GetComponentsInChildren<UIAnchor>();
		foreach (UIAnchor anchor in anchors)
		{
			anchor.gameObject.SetActive(false);
		}
		yield return new WaitForEndOfFrame();
		foreach (UIAnchor anchor2 in anchors)
		{
			anchor2.gameObject.SetActive(true);
		}
		yield break;
	}

	private void SetButtonGroup(bool single)
	{
		this.singleButton.SetActive(single);
		this.doubleButton.SetActive(!single);
	}

	private void SetButtonText(GameObject button, string actionName1, string actionName2)
	{
		UILabel[] componentsInChildren = button.GetComponentsInChildren<UILabel>();
		foreach (UILabel obj in componentsInChildren)
		{
			GameObject gameObject = obj.gameObject;
			// Labels are matched by object name; a Label_2 under the single button would get the
			// null second name.
			if (gameObject.name == "Label_1")
			{
				obj.text = actionName1;
			}
			else if (gameObject.name == "Label_2")
			{
				obj.text = actionName2;
			}
		}
	}
}
