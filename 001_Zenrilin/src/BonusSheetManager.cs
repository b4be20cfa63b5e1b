/*
 * Draws one bonus sheet: the panel icons, acquired marks, notice text and a limited-time
 * countdown. Init reads the view model, starts the countdown if the bonus window is open now, and
 * loads the current sheet. ChangeSheet swaps sheets through a one-frame coroutine, and a change
 * flag shared with BonusSheetTag blocks further switches until the load finishes. Update ticks the
 * countdown each frame, and OnApplicationPause corrects it after a pause.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using Zenrilin.Core.ViewModel.Gacha;
using Assets.Common.Scripts.Core;

public class BonusSheetManager : MonoBehaviour
{
	[SerializeField]
	private UILabel
		noticeLable;

	[SerializeField]
	public UITexture[]
		iconTextureList;

	[SerializeField]
	public UISprite[]
		getIconlist;

	[SerializeField]
	private GameObject
		feverTime;

	[SerializeField]
	private BonusSheetTag
		bonusSheetTag;

	private TimeSpan
		timeSpan;

	/// <summary>
	/// Seconds left in the bonus window. Update counts this down, and it stays 0 when no bonus is
	/// running.
	/// </summary>
	private double
		total_sec;

	private bool
		feverCheck;

	private PanelGachaViewModel
		panelGachaView;

	private int
		currentSheetNumber = -1;

	/// <summary>
	/// Cleared while a sheet is loading, so a second tag press is ignored until the load callback
	/// sets it back.
	/// </summary>
	private bool
		isUseChangeSheet = true;

	private DateTime
		old_time = DateTime.Now;

	public void Init (PanelGachaViewModel panelGachaView)
	{
		this.panelGachaView = panelGachaView;
		feverCheck = panelGachaView.LimitedTimeBonusFromDate < Singleton<SystemManager>.Instance.Now && panelGachaView.LimitedTimeBonusToDate > Singleton<SystemManager>.Instance.Now;

		if (panelGachaView.Notice.Length > 0) {
			if (panelGachaView.LimitedTimeBonusType > 0 && feverCheck) {
				timeSpan = panelGachaView.LimitedTimeBonusToDate - Singleton<SystemManager>.Instance.Now;
				noticeLable.text = GetFeverTimeText (timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
				feverTime.SetActive (true);
			} else {
				noticeLable.text = panelGachaView.Notice;
			}
		} else {
			feverTime.SetActive (false);
		}

		total_sec = timeSpan.TotalSeconds;

		foreach (var item in getIconlist) {
			item.enabled = false;
		}

		// Set to true first so that ChangeSheet is not skipped while an earlier load is still
		// pending.
		SetChangeSheet (true);
		ChangeSheet (panelGachaView.CurrentSheetNumber);
	}

	private void SetChangeSheet (bool flg)
	{
		bonusSheetTag.isChangeSheet = isUseChangeSheet = flg;
	}

	public void ChangeSheet (int sheetNumber)
	{
		if (!isUseChangeSheet) {
			return;
		}

		SetChangeSheet (false);
		currentSheetNumber = sheetNumber;
		StartCoroutine (LoadSheetImage (() => {
			SetChangeSheet (true);
			bonusSheetTag.ChangeCurrentTag (sheetNumber);
		}));
	}

	private IEnumerator LoadSheetImage (Action action)
	{
		bool
			c = true;

		var
			sheets = panelGachaView.PanelGachaSheetViewModels.First (x => x.SheetNumber == currentSheetNumber).PanelGachaContentViewModels;

		var
			i = 0;

		foreach (var sheet in sheets) {
			// Icon slot i follows the order of the sheet's contents, so a sheet must not have more
			// contents than there are icon slots.
			getIconlist [i].enabled = sheet.IsAcquired == c;
			Singleton<AsyncImageDownload>.Instance.SetAsyncImage (sheet.PanelImageUrl, iconTextureList [i]);

			// Sheets other than the view's current sheet are drawn at half brightness.
			if (panelGachaView.CurrentSheetNumber != currentSheetNumber) {
				iconTextureList [i].color = new Color (0.5f, 0.5f, 0.5f);
			} else {
				iconTextureList [i].color = new Color (1f, 1f, 1f);
			}

			i ++;
		}

		// Image downloads are only started, not awaited; the callback runs one frame later.
		yield return null;
		action ();
	}

	public void GetItem (int num)
	{
		getIconlist [num].enabled = true;
	}

	public void NotDispItem (int num)
	{
		getIconlist [num].enabled = false;
	}

	private void Update ()
	{
		if (panelGachaView.LimitedTimeBonusType > 0 && feverCheck) {
			if (total_sec > 0) {
				total_sec -= Time.deltaTime;
				// Example: 3725.4 seconds gives 1 hour, 2 minutes and 5 seconds, shown as
				// 01:02:05.
				int hours = (int)( total_sec / 60 / 60);
				int minutes = (int)(total_sec / 60 % 60);
				int seconds = (int)(total_sec % 60);
				noticeLable.text = GetFeverTimeText (hours, minutes, seconds);
			} else {
				// After time runs out, the next frame takes the else branch and hides the fever
				// marker. That branch also hides the marker when a notice is shown without a
				// running bonus.
				feverCheck = false;
			}
		} else {
			feverTime.SetActive (false);
		}
	}

	/// <summary>
	/// On resume, the remaining time is reduced by the paused span,
	/// using DateTime.Now rather than the SystemManager clock.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{
		if (panelGachaView == null) {
			return;
		}

		if (pauseStatus) {
			old_time = DateTime.Now;
		} else {
			TimeSpan nowOldTimeSpan = DateTime.Now - old_time;
			feverCheck = panelGachaView.LimitedTimeBonusFromDate < DateTime.Now && panelGachaView.LimitedTimeBonusToDate > DateTime.Now;
			// Example: with 600 seconds left and a 120-second pause, 480 seconds remain.
			timeSpan = TimeSpan.FromSeconds (total_sec) - nowOldTimeSpan;
			total_sec = timeSpan.TotalSeconds;
		}
	}

	private string GetFeverTimeText (int hours, int minutes, int seconds)
	{
		return panelGachaView.Notice + "[ff668e]" + string.Format ("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds) + "[-]";
	}
}
