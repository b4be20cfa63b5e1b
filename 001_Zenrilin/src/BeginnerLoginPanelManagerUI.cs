using System;
using UnityEngine;
using Assets.Common.Scripts.Core;

/// <summary>
/// Shows the beginner login bonus ("UI_Panel_BeginnerLogin" in the shared UI). Closing it marks
/// the bonus as shown, so that the home screen goes on to its next notice, and runs endAction.
/// </summary>
public class BeginnerLoginPanelManagerUI : UIPanelManager
{
	[SerializeField]
	private UILabel titleLabel;

	[SerializeField]
	private UILabel textLabel;

	[SerializeField]
	private UILabel adviceLabel;

	[SerializeField]
	private UITexture imageTexture;

	private BeginnerLoginGiftViewModel beginnerLoginGift;

	private Action endAction;

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
		case "Button_Close":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// Available is what the home screen asks before showing the bonus again.
			beginnerLoginGift.Available = false;
			sceneUI.Remove<BeginnerLoginPanelManagerUI>(name, 2);
			if (endAction != null)
			{
				endAction();
			}
			break;
		default:
			base.HandleButton(caller);
			break;
		}
	}

	public void Init(BeginnerLoginGiftViewModel beginnerLoginGift, Action endAction)
	{
		this.beginnerLoginGift = beginnerLoginGift;
		this.endAction = endAction;

		ConvertItem convertItem = new ConvertItem();
		titleLabel.text = beginnerLoginGift.LoginTitle;
		textLabel.text = convertItem.ConvertSymbol(beginnerLoginGift.LoginText);
		adviceLabel.text = convertItem.ConvertSymbol(beginnerLoginGift.Advice);
		// The image is a server image, loaded like the banners.
		Singleton<AsyncImageDownload>.Instance.SetAsyncImage(beginnerLoginGift.ImagePath, imageTexture);
	}
}
