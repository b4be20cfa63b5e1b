using System;
using UnityEngine;

/// <summary>
/// Explains a panel the first time it opens. The messages of each panel are the pages below the
/// child of messageRoot named after that panel; Button_Next turns the pages. After the last page
/// the panel's tutorial is stored as finished, so it is not shown again, and endAction runs.
/// </summary>
public class TutorialMessagePanelManager : UIPanelManager
{
	[SerializeField]
	private Transform messageRoot;

	private string panelName;

	private Transform pages;

	private int pageIndex;

	private Action endAction;

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
		case "Button_Next":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			ShowPage(pageIndex + 1);
			break;
		default:
			base.HandleButton(caller);
			break;
		}
	}

	public void Init(string panelName, Action endAction = null)
	{
		this.panelName = panelName;
		this.endAction = endAction;

		foreach (Transform messages in messageRoot)
		{
			messages.gameObject.SetActive(messages.name == panelName);
		}
		pages = messageRoot.Find(panelName);
		// A panel flagged for a tutorial without messages of its own finishes it at once.
		if (pages == null)
		{
			Debug.LogWarning("No tutorial message for " + panelName);
			End();
			return;
		}
		ShowPage(0);
	}

	private void ShowPage(int index)
	{
		if (index >= pages.childCount)
		{
			End();
			return;
		}
		pageIndex = index;
		for (int i = 0; i < pages.childCount; i++)
		{
			pages.GetChild(i).gameObject.SetActive(i == index);
		}
	}

	private void End()
	{
		Singleton<SystemManager>.Instance.SetTutorialEndPanel(panelName);
		sceneUI.Remove<TutorialMessagePanelManager>(name, 2);
		if (endAction != null)
		{
			endAction();
		}
	}
}
