using UnityEngine;

/// <summary>
/// Sort option panel for the friend list; applies the chosen sort type to the list and closes
/// itself with Pop(2).
/// </summary>
public class FriendSortPanelManager : UIPanelManager
{
	public SortWindow sortWindow;

	protected override void Awake ()
	{
	}

	protected override void HandleButton(UIWidgetActionButton caller){

		SortWindow.SortType selectSortType;

		var name = caller.name;
		switch(name){
		case "Button_Cancel":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
			sceneUI.Pop(2);
			break;
		case "Button_Sort":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			selectSortType = sortWindow.GetSelectSortType();
			// The friend list is rebuilt only when the sort type changes; its Init sorts by the
			// stored type and also renames the sort button.
			if(Singleton<SystemManager>.Instance.FriendSortType != selectSortType){
				Singleton<SystemManager>.Instance.FriendSortType = selectSortType;
				sceneUI.Find<FriendListPanelManager>("UI_Panel_FriendList").Init();
			}
			sceneUI.Pop(2);
			break;
		default :
			base.HandleButton(caller);
			break;
		}
	}

	public void Init(){
		// The window opens with the stored sort type preselected.
		sortWindow.Init(Singleton<SystemManager>.Instance.FriendSortType);
	}
}
