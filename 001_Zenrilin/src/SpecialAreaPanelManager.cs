/*
 * Panel listing special quest areas. Init keeps the areas in world 999 that appear among the
 * user's quest records, with the highest AreaId first, fills the scroll view, switches the music,
 * stores isBackArea and sets the title bar. Tapping an area swaps this panel for the stage panel,
 * whose back callback restores this panel. The title bar's back action returns either to the area
 * panel of the current world or to the world panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SpicyPixel.Threading;
using Zenrilin.Core.ViewModel;
using Zenrilin.Core.ViewModel.Quest;



public class SpecialAreaPanelManager : UIPanelManager 
{
	
	[SerializeField]
	ScrollViewSpecialArea scrollViewArea;

	[HideInInspector]
	public QuestWorldMasterViewModel world = null;

	System.Action backAction = null;

	/// <summary>
	/// Set by Init and read by the title bar back action to choose where back leads.
	/// </summary>
	bool isBackArea;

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
			
			default:
				{
					var button = caller.GetComponent<ButtonSpecialArea>();
					if(button!=null)
					{
						Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
						
						// This panel is removed before the stage panel is pushed; the callback
						// below reverses the swap.
						this.sceneUI.Remove<SpecialAreaPanelManager>("UI_Panel_SpecialArea", 2);
						
						var pStage = this.sceneUI.Push<StagePanelManager>("UI_Panel_Stage", 1);
						pStage.Init(button.area, true, ()=>
						{
							this.sceneUI.Remove<StagePanelManager>("UI_Panel_Stage", 2);
							this.sceneUI.Push<SpecialAreaPanelManager>("UI_Panel_SpecialArea", 1).Init(true);
						});			   
					}
					else
					{
						base.HandleButton(caller);

					}
				}
				break;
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
		
	public void Init(bool isBackArea = true)
	{
		// An area is kept only if its AreaId is among the UserQuest AreaIds and its WorldId is
		// 999; areas 902 and 905 would list as 905, then 902.
		QuestAreaMasterViewModel[] specialAreaList = Singleton<SystemManager>.Instance.masterData.QuestAreaMaster
			.Where(x => Singleton<SystemManager>.Instance.masterData.UserQuest.Select(u => u.AreaId).Contains(x.AreaId))
			.Where(x => x.WorldId == 999)
			.OrderByDescending(x => x.AreaId).ToArray();
		
		scrollViewArea.Init(specialAreaList);
		
		Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.SpecialQuest);
		
		this.isBackArea = isBackArea;
		
		this.SetGlobalMenu();
	}

	public void SetGlobalMenu()
	{
		var global = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		global.SetTitleBar("スペシャルクエスト", null, () =>
		{
			 // The way back to the area panel needs isBackArea and a world on the area panel that
			 // Find returns.
			 if(this.isBackArea && this.sceneUI.Find<AreaPanelManager>().world != null)
		     {
				var worldId = this.sceneUI.Find<AreaPanelManager>().world.WorldId;
				var pAreaM = this.sceneUI.Find<AreaPanelManager>();
				// The background switches to the first area of that world, and the panels swap
				// only in the completion callback.
				Singleton<SceneManager>.Instance.GetSceneController<QuestSceneController>().SetAreaBackGround(Singleton<SystemManager>.Instance.masterData.QuestAreaMaster.FirstOrDefault(x => x.WorldId == worldId), false,() => 
				{
					this.sceneUI.Remove<SpecialAreaPanelManager>("UI_Panel_SpecialArea", 2);
					this.sceneUI.Push<AreaPanelManager>("UI_Panel_Area", 1).Init(null, false);
				});
			}
			else
			{
				this.sceneUI.Remove<SpecialAreaPanelManager>("UI_Panel_SpecialArea", 2);
				// Otherwise back leads to the world panel.
				this.sceneUI.Push<WorldPanelManager>("UI_Panel_World", 1).Init(false);
			}
		}
			
		, "quest_btn_ch_nom");
	}
}
