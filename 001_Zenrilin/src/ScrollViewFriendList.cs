/*
 * Keeps the given friends array and, after the base rebuild and sort, pushes the chosen param to
 * each row's icon.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.User;

public class ScrollViewFriendList : ScrollViewFriendBase
{
	private UserFriendViewModel[] originFriends;
	public float switchDispTime = 2f;

	public override void Init (UserFriendViewModel[] friends)
	{
		originFriends = friends;
		base.Init (friends);
		SetParam();
	}

	public void SetParam()
	{
		foreach(ButtonFriendList button in friendButtons){
			button.characterIcon.SetParam(param);
		}
	}
}
