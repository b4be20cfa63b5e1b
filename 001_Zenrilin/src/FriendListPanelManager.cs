/*
 * Friend list panel: Init fills the count label, the sort button text and the scroll view from
 * masterData. It also sets a title bar whose back action returns to the friend index. Tapping a
 * friend row opens that friend's info panel. When the friend is marked new, the server is first
 * told that the friend was seen. UpdateFavorite rebuilds the list after a favourite change and
 * shows a notice.
 */
using UnityEngine;
using System.Linq;

public class FriendListPanelManager : UIPanelManager
{
	[SerializeField]
	private ScrollViewFriendList scrollViewFriendList;
	[SerializeField]
	private UILabel sumLabel;
	[SerializeField]
	private UILabel sortButtonLabel;

	protected override void Awake()
	{
	}
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	protected override void HandleButton (UIWidgetActionButton caller)
	{
		switch(caller.name){
		case "Button_Sort_ViewList":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			FriendSortPanelManager sortPanel = sceneUI.Insert<FriendSortPanelManager>("UI_Panel_FriendSort", 101, 1);
			sortPanel.Init();
			break;
		default:
			// Any button carrying ButtonFriendList is a friend row; other buttons go to the base
			// handler.
			ButtonFriendList friendButton = caller.gameObject.GetComponent<ButtonFriendList>();
			if(friendButton != null){
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// For new friends the info panel opens only after the server confirms; on error
				// the failure is logged and no panel opens.
				if(friendButton.friend.IsNew){
					Singleton<ServerDataController>.Instance.InitConnectionList();
					FriendConnection friendConnection = new FriendConnection();
					Singleton<ServerDataController>.Instance.AddActionListener(
						friendConnection.GetActionListenerSetFriendListChecked(new int[] { friendButton.friend.GameId }),
						() => {
							// Clearing IsNew locally and calling SetStatus hides the new marker
							// without rebuilding the list.
							friendButton.friend.IsNew = false;
							friendButton.SetStatus();

							FriendInfoPanelManager friendInfo = sceneUI.Insert<FriendInfoPanelManager>("UI_Panel_FriendInfo", 101, 1);
							friendInfo.Init(friendButton.friend);
						} , () => {
							Debug.Log("FriendListPanelManager Connection Error");
						}
					);
					StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread (0f));
				}
				else{
					FriendInfoPanelManager friendInfo = sceneUI.Insert<FriendInfoPanelManager>("UI_Panel_FriendInfo", 101, 1);
					friendInfo.Init(friendButton.friend);
				}
			}
			else
				base.HandleButton(caller);
			break;
		}
	}

	protected override void HandleSlider (UIWidgetActionSlider caller)
	{
		switch(caller.name){
		case "":
			break;
		default:
			base.HandleSlider(caller);
			break;
		}
	}

	protected override void HandleToggle (UIWidgetActionToggle caller)
	{
		switch(caller.name){
		case "":
			break;
		default:
			base.HandleToggle(caller);
			break;
		}
	}

	public void Init()
	{
		int friendCount = Singleton<SystemManager>.Instance.masterData.UserFriends == null ? 0 : Singleton<SystemManager>.Instance.masterData.UserFriends.Length;
		// Shows the current count over the maximum: 12 friends with a maximum of 50 gives 12/50
		// followed by the unit.
		sumLabel.text = friendCount.ToString() + "/" + string.Format("{0}" , Singleton<SystemManager>.Instance.masterData.UserBase.GetMaxFriendNum()) + "人";
		SetSortButtonText();
		// The scroll view sorts by SystemManager.FriendSortType, the same value SetSortButtonText
		// shows.
		scrollViewFriendList.Init(Singleton<SystemManager>.Instance.masterData.UserFriends);
		SetGlobalMenu();
	}

	public void SetGlobalMenu()
	{
		GlobalMenuSceneController global_menu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		global_menu.SetTitleBar("フレンドリスト" ,
			() => {
				sceneUI.Pop(2);
				FriendIndexPanelManager friendIndex = sceneUI.Push<FriendIndexPanelManager>("UI_Panel_FriendIndex", 1);
				friendIndex.Init();
			}, null, null);
	}

	public void UpdateFavorite(Zenrilin.Core.ViewModel.User.UserFriendViewModel friend)
	{
		// The rebuild re-sorts the rows, so the row is looked up by GameId afterwards; First
		// throws if no row has that GameId.
		scrollViewFriendList.Init(Singleton<SystemManager>.Instance.masterData.UserFriends);
		ButtonFriendList friendButton = (ButtonFriendList)scrollViewFriendList.friendButtons.First(x => x.friend.GameId == friend.GameId);
		friendButton.SetStatus();

		// The message shown depends on the friend's IsFavorite value at call time.
		SimplePanelManager simple_panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 211 , 1);
		string label = null;
		if(friend.IsFavorite)
			label = "お気に入り登録しました";
		else
			label = "お気に入り解除しました";
		simple_panel.Init(label);
	}

	public void SetSortButtonText()
	{
		sortButtonLabel.text = Singleton<SystemManager>.Instance.FriendSortType.ToName();
	}
}
