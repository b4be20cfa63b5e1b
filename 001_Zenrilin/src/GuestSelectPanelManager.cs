/*
 * Panel for choosing a helper before a quest. Init merges the friends who are not hidden with the
 * guest users in master data, hands the merged list to the scroll view and sets the sort label and
 * title bar. HandleButton opens the sort panel for the sort button. Any other button that carries
 * a ButtonGuest stores that guest's GameId, pops panels and opens the quest-start panel with the
 * guest.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenrilin.Core.ViewModel;
using Zenrilin.Core.ViewModel.Quest;
using Zenrilin.Core.ViewModel.User;

public class GuestSelectPanelManager : UIPanelManager 
{
	[SerializeField]
	ScrollViewGuest scrollViewGuest;

	[SerializeField]
	UILabel sortButtonLabel;

	/// <summary>
	/// Friends first, then the other guests; filled by Init.
	/// </summary>
	QuestGuestUserViewModel[] guestUsers = null;

	// -----------------------------------------------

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
	
	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch(caller.name)
		{
			case "Button_Sort_ViewList":
			{
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				var sort = sceneUI.Insert<GuestSortPanelManager>("UI_Panel_GuestSort", 101, 1);
				// The sort panel needs Init after it is inserted.
				sort.Init();
				
				break;
			}
			
			default:
			{
				// A button without ButtonGuest falls through to the base handler.
				var button = caller.GetComponent<ButtonGuest>();
				if(button != null)
				{
					Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
					// The chosen GameId is stored before the panels change, so later screens can
					// read it from SystemManager.
					Singleton<SystemManager>.Instance.selectButtleGuestId = button.guest.GameId;
					this.sceneUI.Pop(2);
					var pStart = this.sceneUI.Push<QuestStartingPanelManager>("UI_Panel_QuestStarting", 1);
					pStart.Init(button.guest);
					
				}
				else
				{
					base.HandleButton(caller);
				}
				
				break;
			}
		}
	}
	
	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
		switch(caller.name)
		{
		case "":
			break;
			
		default:
			base.HandleSlider(caller);
			break;
		}
	}
	
	protected override void HandleToggle(UIWidgetActionToggle caller)
	{
		switch(caller.name)
		{
		case "":
			break;
			
		default:
			base.HandleToggle(caller);
			break;
		}
	}

	public void Init()
	{
		// Friends whose GameId is in this list are left out.
		int[] hideGameIds = Singleton<SystemManager>.Instance.masterData.QuestGuestUsers.HideGameIds;
		int[] alreadyGachaPointUserIds = Singleton<SystemManager>.Instance.masterData.QuestGuestUsers.AlreadyGachaPointGameIds;
		List<QuestGuestUserViewModel> quests = Singleton<SystemManager>.Instance.masterData.UserFriends.Where(x => !hideGameIds.Contains(x.GameId))
			.Select(x => 
			{
						return new QuestGuestUserViewModel()
						{
							GameId = x.GameId,
							NickName = x.NickName,
							UserRank = x.UserRank,
						    LastPlayDate = x.LastPlayDate,
							GachaPoint = alreadyGachaPointUserIds.Contains(x.GameId) ? 0 : 10,
							UserEquipCharacter = x.UserEquipCharacter
						};
			})
			.ToList();	
		var gPlayers = Singleton<SystemManager>.Instance.masterData.QuestGuestUsers.QuestGuestUser.ToList();
		// Non-friend guests are appended as they are, keeping their own GachaPoint values.
		quests.AddRange(gPlayers);		

		guestUsers =quests.ToArray();

		this.SetSortButtonText();

		scrollViewGuest.Init(guestUsers);
		
		this.SetGlobalMenu();
	}
	
	public void SetGlobalMenu()
	{
		var global = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		global.SetTitleBar("助っ人選択", () =>
		{
			// The back button pops two panels and returns to the stage panel.
			this.sceneUI.Pop(2);
			var pStage = this.sceneUI.Push<StagePanelManager>("UI_Panel_Stage", 1);
			pStage.SetGlobalMenu();
		});		   
	}

	public void SetSortButtonText()
	{
		sortButtonLabel.text = Singleton<SystemManager>.Instance.GuestSortType.ToName();
	}
}
