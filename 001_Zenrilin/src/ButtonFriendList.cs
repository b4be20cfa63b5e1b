/*
 * Friend list row that adds favourite and new markers and a last-play label to the base row.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.User;

public class ButtonFriendList : ButtonFriendBase
{
	[SerializeField]
	private GameObject statusFavorite;
	[SerializeField]
	private GameObject statusNew;
	[SerializeField]
	private UILabel lastPlayLabel;

	public override void Init (UserFriendViewModel friend)
	{
		base.Init (friend);
		SetStatus();
		lastPlayLabel.text = "最終プレイ：" + Singleton<SystemManager>.Instance.DateTimeSpan(friend.LastPlayDate);
	}

	/// <summary>
	/// Public so the list panel can refresh the markers after IsNew or IsFavorite change.
	/// </summary>
	public void SetStatus()
	{
		statusFavorite.SetActive(friend.IsFavorite);
		statusNew.SetActive(friend.IsNew);
	}
}
