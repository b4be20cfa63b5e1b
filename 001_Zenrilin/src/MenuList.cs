/*
 * Prepares the menu list by hiding the "MenuItemType2" entry when the game standard master says
 * invites are not open, then re-laying out the grid and scroll view.
 */
using UnityEngine;

/// <summary>
/// メニュー一覧
/// </summary>
public class MenuList : ExtendedMonoBehaviour
{
	[SerializeField]
	protected UIScrollView ScrollView;

	[SerializeField]
	protected UIGrid Grid;

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init()
	{
		var masterGs = SystemManager.Instance.masterData.GameStandardMaster;
		if (masterGs != null)
		{
			if (!masterGs.IsInviteOpen)
			{
				var wkObj = Grid.transform.FindChild("MenuItemType2");
				if (wkObj != null)
				{
					wkObj.gameObject.SetActive(false);
				}
			}
		}
		// 座標再設定
		Grid.Reposition();
		// Runs after Reposition so the scroll resets against the updated item layout.
		ScrollView.ResetPosition();
	}

}
