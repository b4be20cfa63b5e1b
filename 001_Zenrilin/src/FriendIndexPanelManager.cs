/*
 * Friend menu panel: Init shows capped badge counts and the title, and HandleButton routes taps by
 * button name. The list and request buttons fetch data from the server. On success they either
 * show a notice when nothing came back or replace this panel with the matching panel. Search opens
 * a panel with no server call. Button names not matched here, and sliders and toggles with
 * non-empty names, fall through to UIPanelManager.
 */
using UnityEngine;

public class FriendIndexPanelManager : UIPanelManager
{
	[SerializeField]
	private GameObject friendListNumber;
	[SerializeField]
	private GameObject friendApprovalNumber;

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
		case "Button_01_List":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// Each server request here follows the same order: InitConnectionList,
			// AddActionListener with success and error callbacks, then ExecuteThread started as a
			// coroutine.
			Singleton<ServerDataController>.Instance.InitConnectionList();
			FriendConnection friendConnection = new FriendConnection();
			ActionListener actionListenerFriendIndex = friendConnection.GetActionListenerGetUserFriends();
			Singleton<ServerDataController>.Instance.AddActionListener(actionListenerFriendIndex , () => {
				// A null friends array counts as zero, so an empty or missing result shows the
				// notice instead of an empty list.
				int cnt = Singleton<SystemManager>.Instance.masterData.UserFriends == null ? 0 : Singleton<SystemManager>.Instance.masterData.UserFriends.Length;
				if(cnt == 0){
					// The notice goes on SceneController.sharedUI, not this panel's sceneUI; its
					// OK callback calls Pop(2) on the notice's own sceneUI.
					SimplePanelManager simple_panel = SceneController.sharedUI.Insert<SimplePanelManager>(
						"UI_Panel_Simple", 201 , 1);
					simple_panel.Init(
						"表示できるフレンドがいません" ,
						"OK" ,
						() => {
							Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
							simple_panel.sceneUI.Pop(2);
						} , null , null , true , null);
				}
				else{
					// FriendListPanelManager's back arrow undoes this with the same Pop(2) then
					// Push of the index panel.
					sceneUI.Pop(2);
					FriendListPanelManager friendList = sceneUI.Push<FriendListPanelManager>("UI_Panel_FriendList" , 1);
					friendList.Init();
				}
			} , () => {
				// On failure only a log line is written, and this panel stays as it is.
				Debug.Log("FriendIndexPanelManager Connection Error");
			});
			StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread (0f));
			break;		
		case "Button_02_Approval":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			Singleton<ServerDataController>.Instance.InitConnectionList();
			FriendConnection approvalConnection = new FriendConnection();
			ActionListener actionListenerFriendApproval = approvalConnection.GetActionListenerGetFriendRequests();
			Singleton<ServerDataController>.Instance.AddActionListener(actionListenerFriendApproval , () => {
				// Same flow as the list button, counting UserFriendRequests instead.
				int cnt = Singleton<SystemManager>.Instance.masterData.UserFriendRequests == null ? 0 : Singleton<SystemManager>.Instance.masterData.UserFriendRequests.Length;
				if(cnt == 0){
					SimplePanelManager simple_panel = SceneController.sharedUI.Insert<SimplePanelManager>(
						"UI_Panel_Simple", 201 , 1);
					simple_panel.Init(
						"フレンド申請はありません" ,
						"OK" ,
						() => {
							Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
							simple_panel.sceneUI.Pop(2);
						} , null , null , true , null);
				}
				else{
					sceneUI.Pop(2);
					FriendApprovalPanelManager friendApproval = sceneUI.Push<FriendApprovalPanelManager>("UI_Panel_FriendApproval" , 1);
					friendApproval.Init();
				}
			} , () => {
				Debug.Log("FriendIndexPanelManager Connection Error");
			});
			StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread (0f));
			break;
		case "Button_04_Search":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// Search is inserted into this panel's sceneUI without any server request.
			FriendSearchPanelManager friendSearch = sceneUI.Insert<FriendSearchPanelManager>("UI_Panel_FriendSearch", 101, 1);
			friendSearch.Init();
			break;
		default:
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
		// Badge counts are read from masterData as it stands; Init sends no request.
		Zenrilin.Core.ViewModel.User.UserFriendBadgeViewModel friendBadge = Singleton<SystemManager>.Instance.masterData.UserFriendBadge;
		SetNumber(friendListNumber, friendBadge.FriendNum);
		SetNumber(friendApprovalNumber, friendBadge.FriendRequestNum);
		SetGlobalMenu();
	}

	public void SetGlobalMenu()
	{
		GlobalMenuSceneController global_menu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		// Passes null where FriendListPanelManager passes its back callback.
		global_menu.SetTitleBar("フレンド", null, null, null);
	}

	/// <summary>
	/// Shows obj only for positive counts and caps the text at 99: 5 shows 5, 150 shows 99, and 0
	/// or below hides the badge.
	/// </summary>
	private void SetNumber(GameObject obj , int num)
	{
		if(num > 0){
			obj.SetActive(true);
			int number = num <= 99 ? num : 99;
			UILabel label = obj.GetComponentInChildren<UILabel>();
			label.text = number.ToString();
		}
		else{
			obj.SetActive(false);
		}
	}
}
