/*
 * Draws the sheet tabs. Init shows one tab per sheet, labels and shapes each tab, and highlights
 * the current one. ChangeCurrentTag brightens the selected tab and dims the others, unless
 * BonusSheetManager has cleared the change flag during a sheet load.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Gacha;

public class BonusSheetTag : MonoBehaviour
{
	public GameObject[] Tags;

	private bool
		_isChangeSheet;

	public bool isChangeSheet {
		set {
			_isChangeSheet = value;
		}
	}

	public void Init (PanelGachaViewModel panelGachaView)
	{
		_isChangeSheet = true;
		var current_tag_count = panelGachaView.PanelGachaSheetViewModels.Length;
		for (int i = 0; i < Tags.Length; i++) {
			Tags [i].SetActive (false);
		}
		// With only one sheet, every tab stays hidden.
		if (current_tag_count > 1) {
			for (int i = 0; i < Tags.Length; i++) {
				if (current_tag_count > i)

				{
					Tags [i].SetActive (true);
					Tags [i].transform.rotation = Quaternion.Euler (0f, 0f, 0f);
					// Type 2 sheets are labelled with an infinity sign instead of their sheet
					// number.
					if (panelGachaView.PanelGachaSheetViewModels [i].SheetType == 2) {
						Tags [i].GetComponentInChildren<UILabel> ().text = "∞";
					} else {
						Tags [i].GetComponentInChildren<UILabel> ().text = (i + 1).ToString ();
						// Tabs between the first and last use the middle sprite. The last tab gets
						// the end sprite, turned 180 degrees about the y and z axes.
						if (i > 0 && i < current_tag_count - 1) {
							Tags [i].GetComponentInChildren<UISprite> ().spriteName = "gacha_tab_2";
						}

					}
				}
			}
			Tags [current_tag_count - 1].GetComponentInChildren<UISprite> ().gameObject.transform.rotation = Quaternion.Euler (0f, 180f, 180f);
			Tags [current_tag_count - 1].GetComponentInChildren<UISprite> ().spriteName = "gacha_tab_1";
			ChangeCurrentTag (panelGachaView.CurrentSheetNumber);
		}
	}

	public void ChangeCurrentTag (int current_number)
	{
		if (!_isChangeSheet) {
			return;
		}

		for (int i = 0; i < Tags.Length; i ++) {
			// Sheet numbers start at 1, so sheet 2 maps to tab index 1.
			if (current_number - 1 == i) {
				if (Tags [i].activeSelf) {
					Tags [i].GetComponentInChildren<UISprite> ().color = new Color (1f, 1f, 1f);
					Tags [i].GetComponentInChildren<UILabel> ().color = new Color (1f, 1f, 1f);
				}
			} else {
				if (Tags [i].activeSelf) {
					Tags [i].GetComponentInChildren<UISprite> ().color = new Color (0.5f, 0.5f, 0.5f);
					Tags [i].GetComponentInChildren<UILabel> ().color = new Color (0.5f, 0.5f, 0.5f);
				}
			}
		}
	}
}
