using UnityEngine;
using System.Linq;
using Zenrilin.Core.ViewModel.User;

/// <summary>
/// Friend requests received: a tap on a row approves or refuses that request, the two buttons at
/// the bottom answer all of them. After each answer the requests and the friend counts are read
/// again; when none is left, the friend menu comes back.
/// </summary>
public class FriendApprovalPanelManager : UIPanelManager
{
	[SerializeField]
	private ScrollViewFriendList scrollViewFriendList;
	[SerializeField]
	private UILabel sumLabel;

	protected override void Awake()
	{
	}

	protected override void HandleButton (UIWidgetActionButton caller)
	{
		switch(caller.name){
		case "Button_ApprovalAll":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			ChangeRequestStatus(Singleton<SystemManager>.Instance.masterData.UserFriendRequests.Select(x => x.GameId).ToArray(), FriendConnection.RequestStatus.Approval);
			break;
		case "Button_RefusalAll":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			ChangeRequestStatus(Singleton<SystemManager>.Instance.masterData.UserFriendRequests.Select(x => x.GameId).ToArray(), FriendConnection.RequestStatus.Refusal);
			break;
		default:
			// Any other button is a request row if it carries ButtonFriendList.
			ButtonFriendList friendButton = caller.gameObject.GetComponent<ButtonFriendList>();
			if(friendButton != null){
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				UserFriendViewModel friend = friendButton.friend;
				SimplePanelManager simple_panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 201, 1);
				simple_panel.Init(
					friend.NickName + "さんからの\nフレンド申請を承認しますか？",
					"承認",
					() => {
						Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
						simple_panel.sceneUI.Pop(2);
						ChangeRequestStatus(new int[] { friend.GameId }, FriendConnection.RequestStatus.Approval);
					},
					"拒否",
					() => {
						Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
						simple_panel.sceneUI.Pop(2);
						ChangeRequestStatus(new int[] { friend.GameId }, FriendConnection.RequestStatus.Refusal);
					});
			}
			else
				base.HandleButton(caller);
			break;
		}
	}

	public void Init()
	{
		int requestCount = Singleton<SystemManager>.Instance.masterData.UserFriendRequests == null ? 0 : Singleton<SystemManager>.Instance.masterData.UserFriendRequests.Length;
		sumLabel.text = requestCount.ToString() + "件";
		scrollViewFriendList.Init(Singleton<SystemManager>.Instance.masterData.UserFriendRequests);
		SetGlobalMenu();
	}

	public void SetGlobalMenu()
	{
		GlobalMenuSceneController global_menu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		global_menu.SetTitleBar("フレンド承認" ,
			() => {
				BackToIndex();
			}, null, null);
	}

	/// <summary>
	/// The answer is sent first; the requests, the friends and the badge counts are then read back
	/// in that order, so the panels show what the server now holds.
	/// </summary>
	private void ChangeRequestStatus(int[] targetGameIds, FriendConnection.RequestStatus status)
	{
		Singleton<ServerDataController>.Instance.InitConnectionList();
		FriendConnection friendConnection = new FriendConnection();
		Singleton<ServerDataController>.Instance.AddActionListener(friendConnection.GetActionListenerChangeFriendRequestStatus(targetGameIds, status));
		Singleton<ServerDataController>.Instance.AddActionListeners(
			new ActionListener[] {
				friendConnection.GetActionListenerGetFriendRequests(),
				friendConnection.GetActionListenerGetUserFriends(),
				friendConnection.GetActionListenerGetFriendBadgeInfo()
			},
			() => {
				int cnt = Singleton<SystemManager>.Instance.masterData.UserFriendRequests == null ? 0 : Singleton<SystemManager>.Instance.masterData.UserFriendRequests.Length;
				if(cnt == 0){
					BackToIndex();
				}
				else{
					Init();
				}
			} , () => {
				Debug.Log("FriendApprovalPanelManager Connection Error");
			});
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread (0f));
	}

	private void BackToIndex()
	{
		sceneUI.Pop(2);
		FriendIndexPanelManager friendIndex = sceneUI.Push<FriendIndexPanelManager>("UI_Panel_FriendIndex", 1);
		friendIndex.Init();
	}
}
