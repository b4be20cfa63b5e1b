/*
 * Shows a reward popup for one bonus-sheet panel. Init loads the panel image into the icon and
 * builds the name text. The OK button closes the popup, plays the push sound and then runs the
 * callback given to Init.
 */
using System;
using System.Linq;
using UnityEngine;
using Zenrilin.Core.ViewModel.Gacha;
using Assets.Common.Scripts.Core;

public class BonusItemGetPanelManagerUI : UIPanelManager
{
	[SerializeField]
	private UITexture
		iconTexture;
	
	[SerializeField]
	private UILabel
		nameLabel;
	
	/// <summary>
	/// Optional callback from Init; when it is null, OK only closes the popup.
	/// </summary>
	private Action
		completeAction;
	
	#region Initialize
	
	protected override void Awake ()
	{
		base.Awake ();
	}
	
	#endregion
	
	#region Button Actions

	protected override void HandleButton (UIWidgetActionButton caller)
	{
		var btnName = caller.name;

		switch (btnName) {
		case "Button_OK":
			sceneUI.Remove<BonusItemGetPanelManagerUI> (name, 2);
			Singleton<SoundController>.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonPush);
			if (completeAction != null) {
				completeAction ();
			}
			break;
		default:
			base.HandleButton (caller);
			break;
		}
	}
	
	#endregion
	
	public void Init (PanelGachaContentViewModel master, Action completeAction = null)
	{
		this.completeAction = completeAction;
		Singleton<AsyncImageDownload>.Instance.SetAsyncImage (master.PanelImageUrl, iconTexture);
		var convertItem = new ConvertItem ();
		var itemName = master.ItemName;
		// Uses the first reward's converted name only when the panel has no name of its own; with
		// no rewards the name stays empty.
		if (string.IsNullOrEmpty (itemName) && master.PanelGachaRewardViewModels != null) {
			var item = master.PanelGachaRewardViewModels.FirstOrDefault ();
			if (item != null) {
				itemName = convertItem.ConvertItemName (item.ItemCategory, item.ItemId, item.ItemNum, false);
			}
		}
		// NGUI color markup draws the suffix in yellow after the name.
		nameLabel.text = itemName + "[ffff00]獲得!![-]";
	}
}
