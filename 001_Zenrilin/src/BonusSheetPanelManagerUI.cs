/*
 * Runs the bonus sheet screen and plays back the panels won by the last gacha draw. Init checks
 * SystemManager for a pending draw result. If one is present, Init shows the saved pre-draw view,
 * records its current sheet and acquired count, and starts SetAnimation; otherwise it shows the
 * live view. SetAnimation handles one result at a time (character animation, acquired mark, reward
 * popup) and then recurses on the rest. After the last result it redraws with the live view, first
 * showing a notice when a finished sheet gives way to the next. Init always ends by saving the
 * live view as the backup and clearing the result, so a later Init does not replay it.
 */
using System;
using System.Linq;
using UnityEngine;
using Assets.Common.Scripts.Core;
using Zenrilin.Core.ViewModel.Gacha;
using Zenrilin.Core.ViewModel.Master;
using System.Collections.Generic;

public class BonusSheetPanelManagerUI : UIPanelManager
{
	private const string
		TextGacha_SheetComplete = "全てのボーナスシート特典を\n獲得しましたので\n次のボーナスシートが\n表示されます",
		TextGacha_SkipConfirmation = "現在のボーナスシートを\nスキップして\n次のボーナスシートに\n変更しますか？\n\n※スキップすると\n戻ることはできません",
		TextGacha_SkipExecution = "現在のボーナスシートを\nスキップして\n次のボーナスシートに\n変更しました";
	
	private const
		string SheetCharaAnimeResourcePath = "Prefabs/Gacha/BonusSheetCharaAnime";

	private WebViewDialogPanelManager
		webViewHomeNewsPanel;

	[SerializeField]
	private BonusSheetManager
		bonusSheetManager;

	[SerializeField]
	private BonusSheetTag
		bonusSheetTag;

	[SerializeField]
	private UIGrid
		buttonGrid;

	[SerializeField]
	private GameObject
		sheetSkipButton;

	public Vector2
		animeCharaOffsetPos;

	private GachaMasterViewModel
		gachaMaster;

	/// <summary>
	/// Remaining draw results, taken from the front as each popup closes.
	/// </summary>
	private List<PanelResult>
		PanelResults;

	/// <summary>
	/// Sheet number and acquired count of the pre-draw view, compared with the live view when
	/// playback ends.
	/// </summary>
	private int
		backUpCurrentSheetNumber;

	private int
		backUpAcquiredCount;

	#region Initialize
	protected override void Awake ()
	{
		base.Awake ();
	}

	public void Init (GachaMasterViewModel gachaMaster)
	{
		this.gachaMaster = gachaMaster;
		// Playback needs a non-empty result list and a saved pre-draw view. The new list lets
		// SetAnimation remove entries without changing the SystemManager list.
		if (Singleton<SystemManager>.Instance.GachaResult != null &&
			Singleton<SystemManager>.Instance.GachaResult.PanelResults != null && Singleton<SystemManager>.Instance.GachaResult.PanelResults.Any () && Singleton<SystemManager>.Instance.BackUpPanelGachaView != null) {
			PanelResults = new List<PanelResult> (Singleton<SystemManager>.Instance.GachaResult.PanelResults);
			bonusSheetManager.Init (Singleton<SystemManager>.Instance.BackUpPanelGachaView);
			bonusSheetTag.Init (Singleton<SystemManager>.Instance.BackUpPanelGachaView);
			backUpCurrentSheetNumber = Singleton<SystemManager>.Instance.BackUpPanelGachaView.CurrentSheetNumber;
			var backUpCurrentSheet = Singleton<SystemManager>.Instance.BackUpPanelGachaView.PanelGachaSheetViewModels.FirstOrDefault (x => x.SheetNumber == backUpCurrentSheetNumber);
			if (backUpCurrentSheet != null) {
				backUpAcquiredCount = backUpCurrentSheet.PanelGachaContentViewModels.Count (x => x.IsAcquired);
			}
			SetAnimation ();
		} else {
			bonusSheetManager.Init (Singleton<SystemManager>.Instance.PanelGachaView);
			bonusSheetTag.Init (Singleton<SystemManager>.Instance.PanelGachaView);
		}
		var panelGachaMaster = Singleton<SystemManager>.Instance.PanelGachaView;
		var sheetMaster = panelGachaMaster.PanelGachaSheetViewModels.FirstOrDefault (x => x.SheetNumber == panelGachaMaster.CurrentSheetNumber);
		// The skip button is shown only when the live view's current sheet has status 1.
		if (sheetMaster != null && sheetMaster.SheetStatus == 1) {
			sheetSkipButton.SetActive (true);
		} else {
			sheetSkipButton.SetActive (false);
		}
			
		buttonGrid.Reposition ();
		// Runs after both branches, so the next opening starts from this state and the same result
		// is not played again.
		Singleton<SystemManager>.Instance.BackUpPanelGachaView = Singleton<SystemManager>.Instance.PanelGachaView;
		Singleton<SystemManager>.Instance.GachaResult = null;
	}

	public void SetAnimation ()
	{
		var obj = NGUITools.AddChild(gameObject, Resources.Load<GameObject>(SheetCharaAnimeResourcePath));
		obj.transform.localPosition = animeCharaOffsetPos;

		var charaAnime = obj.GetComponent<BonusSheetCharaAnime>();
		// Panel numbers start at 1 and icon slots at 0, so panel 3 targets slot 2.
		charaAnime.Init(bonusSheetManager.iconTextureList[PanelResults[0].Number - 1].transform, () =>
			{
				bonusSheetManager.GetItem(PanelResults[0].Number - 1);
				// Looks the panel up in the live view under the pre-draw sheet number. The popup
				// therefore shows the panel from the sheet that was drawn on, even if the live
				// current sheet differs.
				var backUpPanelGachaView = Singleton<SystemManager>.Instance.PanelGachaView.PanelGachaSheetViewModels.First(x => x.SheetNumber == backUpCurrentSheetNumber);
				var backUpGacha = backUpPanelGachaView.PanelGachaContentViewModels.First(x => x.PanelNumber == PanelResults[0].Number);
				var popup = sceneUI.Insert<BonusItemGetPanelManagerUI>("UI_Panel_BonusItemGet");
				popup.Init(backUpGacha, () =>
					{
						// The shown result is removed before recursing, so each call works on
						// PanelResults[0].
						PanelResults.RemoveAt(0);
						if (PanelResults.Count > 0)
						{
							SetAnimation();
						}
						else
						{
							// Runs only after the last result. A finished sheet that has a
							// following sheet gets a notice, and the sheets are redrawn from the
							// live view when the notice is closed.
							if (IsSheetComplete(backUpCurrentSheetNumber) && IsNextSheetExists(backUpCurrentSheetNumber)){
								var sheetCompletePopup = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple");
								sheetCompletePopup.Init(TextGacha_SheetComplete, "OK", () =>
									{
										Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
										SceneController.sharedUI.Remove<SimplePanelManager>(2);
										bonusSheetManager.Init(Singleton<SystemManager>.Instance.PanelGachaView);
										bonusSheetTag.Init(Singleton<SystemManager>.Instance.PanelGachaView);
									}, null, null, true);
							}
							else
							{
								bonusSheetManager.Init(Singleton<SystemManager>.Instance.PanelGachaView);
								bonusSheetTag.Init(Singleton<SystemManager>.Instance.PanelGachaView);
							}
						}
					});
			});
	}

	bool IsSheetComplete(int currentSheetNumber)
	{
		var currentSheet = Singleton<SystemManager>.Instance.PanelGachaView.PanelGachaSheetViewModels.FirstOrDefault(x => x.SheetNumber == currentSheetNumber);
		// For a type 2 sheet, no gain over the pre-draw acquired count counts as complete.
		// Example: with 8 acquired before the draw, 8 or fewer now returns true and 9 returns
		// false.
		if (currentSheet != null && currentSheet.SheetType == 2)
		{
			var acquireCount = currentSheet.PanelGachaContentViewModels.Count(x => x.IsAcquired);
			if (acquireCount <= backUpAcquiredCount)
			{
				return true;
			}
		}
		// Status 2 marks a sheet complete whatever its type.
		if (currentSheet != null && currentSheet.SheetStatus == 2)
		{
			return true;
		}

		return false;
	}

	bool IsNextSheetExists(int currentSheetNumber)
	{
		var currentSheet = Singleton<SystemManager>.Instance.PanelGachaView.PanelGachaSheetViewModels.FirstOrDefault(x => x.SheetNumber == currentSheetNumber);
		// A type 2 sheet always reports a following sheet; any other sheet needs a sheet numbered
		// one higher.
		if (currentSheet != null && currentSheet.SheetType == 2)
		{
			return true;
		}

		if (Singleton<SystemManager>.Instance.PanelGachaView.PanelGachaSheetViewModels.Any(x => x.SheetNumber == currentSheetNumber + 1))
		{
			return true;
		}

		return false;
	}
	#endregion

	#region Button Actions
	protected override void HandleButton (UIWidgetActionButton caller)
	{
		var btnName = caller.name;

		switch (btnName) {                                    
		case "A_GachaDetail":
			{
				Singleton<SoundController>.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonPush);
				webViewHomeNewsPanel = SceneController.sharedUI.Insert<WebViewDialogPanelManager> ("UI_Panel_WebViewDialog");
				webViewHomeNewsPanel.Init ("ガチャ詳細", Singleton<SystemManager>.Instance.PanelGachaView.GachaDetailUrl, false);
				break;
			}
		case "B_SheetSkip":
			{
				Singleton<SoundController>.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonPush);
				var popup = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple");
				// The skip runs only after the confirmation's yes button; no just closes the
				// popup.
				popup.Init (TextGacha_SkipConfirmation, "はい", () => {
					Singleton<SoundController>.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonPush);
					SceneController.sharedUI.Remove<SimplePanelManager> (2);
					SheetSkip ();
			},
					"いいえ", () => {
						Singleton<SoundController>.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonBack);
						SceneController.sharedUI.Remove<SimplePanelManager> (2);
					});
				break;
			}
		case "C_Caution":
			{
				Singleton<SoundController>.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonPush);
				webViewHomeNewsPanel = SceneController.sharedUI.Insert<WebViewDialogPanelManager> ("UI_Panel_WebViewDialog");
				webViewHomeNewsPanel.Init ("注意事項", Singleton<SystemManager>.Instance.PanelGachaView.CautionUrl, false);
				break;
			}
		// Tag buttons A_Tag1 to F_Tag6 select sheets 1 to 6. BonusSheetManager ignores the press
		// while a sheet is loading.
		case "A_Tag1":
			{
				Singleton<SoundController>.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonPush);
				bonusSheetManager.ChangeSheet (1);
				break;
			}
		case "B_Tag2":
			{
				Singleton<SoundController>.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonPush);
				bonusSheetManager.ChangeSheet (2);
				break;
			}
		case "C_Tag3":
			{
				Singleton<SoundController>.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonPush);
				bonusSheetManager.ChangeSheet (3);
				break;
			}
		case "D_Tag4":
			{
				Singleton<SoundController>.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonPush);
				bonusSheetManager.ChangeSheet (4);
				break;
			}
		case "E_Tag5":
			{
				Singleton<SoundController>.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonPush);
				bonusSheetManager.ChangeSheet (5);
				break;
			}
		case "F_Tag6":
			{
				Singleton<SoundController>.Instance.Effect.Play_System (SoundConst.SoundEffectDetail_System.ButtonPush);
				bonusSheetManager.ChangeSheet (6);
				break;
			}
		default:
			{
				base.HandleButton (caller);
				break;
			}
		}
	}

	/// <summary>
	/// Sends the skip request, then refetches the sheet. On success the screen is rebuilt through
	/// Init and a done message is shown; on failure only an error is logged.
	/// </summary>
	void SheetSkip ()
	{
		Singleton<ServerDataController>.Instance.InitConnectionList ();
		var conn = new GachaConnection ();
		// Queued ahead of the sheet fetch; only the fetch has success and error callbacks.
		Singleton<ServerDataController>.Instance.AddActionListener (conn.GetActionSkipGachaSheet (gachaMaster.GachaId, gachaMaster.SelectId));
		Singleton<ServerDataController>.Instance.AddActionListener (conn.GetActionGetGachaSheet (gachaMaster.GachaId, gachaMaster.SelectId), () =>
		{
			// GachaResult was cleared by the earlier Init, so unless a new draw result is pending,
			// this Init shows the live view with no playback.
			Init(gachaMaster);
			var popup = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple");
			popup.Init(TextGacha_SkipExecution, "OK", () =>
				{
					Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
					SceneController.sharedUI.Remove<SimplePanelManager>(2);
				});
		}, () =>
		{
			Debug.LogError("Connection Error");
		});
		// Starts the queued requests on this panel's coroutine runner.
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
	}
	#endregion
}
