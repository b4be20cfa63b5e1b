/*
 * Shows the area list for quest world 1000 and handles leaving it. Init fills the scroll view with
 * the areas the player has quests in, starts the quest music, picks the title and sets up the
 * title bar. Pressing an area swaps this panel for the stage panel, whose close callback brings a
 * new area panel back. The title bar's back action returns either to the event index or to the
 * quest panel.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using JsonFx.Json;

public class MansionAreaPanelManager : UIPanelManager {
	[SerializeField]
	ScrollViewSpecialArea scrollViewArea;

	string titleName;

	protected override void Awake() {
		base.Awake();
	}

	protected override void HandleButton (UIWidgetActionButton caller)
	{
		// Buttons without ButtonSpecialArea fall through to the base handler.
		ButtonSpecialArea button = caller.GetComponent<ButtonSpecialArea>();
		if (button != null) {
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

			sceneUI.Remove<MansionAreaPanelManager>("UI_Panel_MansionArea");
			sceneUI.Push<StagePanelManager>("UI_Panel_Stage").Init(button.area, true, delegate() {
				sceneUI.Remove<StagePanelManager>("UI_Panel_Stage");
				sceneUI.Push<MansionAreaPanelManager>("UI_Panel_MansionArea").SetGlobalMenu();
			});
			return;
		}
		base.HandleButton(caller);
	}

	public void Init() {
		// Keeps the areas of world 1000 whose AreaId appears in any UserQuest entry, highest
		// AreaId first.
		var areaDataList = (from x in Singleton<SystemManager>.Instance.masterData.QuestAreaMaster
		                    where Singleton<SystemManager>.Instance.masterData.UserQuest.Select(u => u.AreaId).Contains(x.AreaId)
		                    where x.WorldId == 1000
		                    orderby x.AreaId descending
		                    select x).ToArray();
		scrollViewArea.Init(areaDataList);

		Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.NomalQuest, true, 0f, 0f); // 指定曲再生

		QuestWorldMasterViewModel worldData = Singleton<SystemManager>.Instance.masterData.QuestWorldMaster.FirstOrDefault(x => x.WorldId == 1000);
		if (worldData != null) {
			titleName = worldData.Name;
		}
		else {
			// Fallback title when world 1000 has no master entry.
			titleName = "大探偵トーナメント";
		}
		SetGlobalMenu();
	}

	public void SetGlobalMenu() {
		GlobalMenuSceneController scMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		scMenu.SetTitleBar(titleName,
						  () => {
			EventIndexViewModel eventIndex = Singleton<SystemManager>.Instance.masterData.EventIndexViewModel;
			// Only an event of category 2 sends a server request before leaving. The first
			// callback opens the event index panel and the second returns to the quest panel; the
			// request runs once ExecuteThread is started.
			if (eventIndex != null && eventIndex.EventCommonMasterViewModel.EventCategory == 2) {
				Singleton<ServerDataController>.Instance.InitConnectionList();
				Singleton<ServerDataController>.Instance.AddActionListener(new EventConnection().GetActionListenerGetEvent(eventIndex.EventCommonMasterViewModel.EventId),
					() => {
					sceneUI.Remove<MansionAreaPanelManager>("UI_Panel_MansionArea");
					CollectionEventIndexPanelManagerUI eventPanel = sceneUI.PushFromResources<CollectionEventIndexPanelManagerUI>("UI_Panel_CollectionEventIndex", "Event");
					eventPanel.Init();
				},
					() => {
					sceneUI.Remove<MansionAreaPanelManager>("UI_Panel_MansionArea");
					Singleton<SceneManager>.Instance.GetSceneController<QuestSceneController>().SetPanel();
				});
				StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0f));
			}
			else {
				sceneUI.Remove<MansionAreaPanelManager>("UI_Panel_MansionArea");
				Singleton<SceneManager>.Instance.GetSceneController<QuestSceneController>().SetPanel();
			}
		});
	}

}
