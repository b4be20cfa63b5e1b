/*
 * Runs the quest scene. On enable it queues master-data requests, and once the quest masters
 * arrive it shows the header, the footer and the panel asked for through SystemManager. SetPanel
 * chooses the panel from openQuestPanelType and openQuestPanelId, then resets both. The area
 * background is shared by all panels, and panel swaps are chained into its callback so the new
 * panel appears after the texture is handled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class QuestSceneController : SceneController
{
	public enum PanelType
	{
		World,
		Area,
		Stage,
		CharaStoryStage,
		CollectionEvent
	}

	[SerializeField]
	private UITexture areaBackGround = null;
    /// <summary>
    /// Background id last requested; it is used both to skip reloads and to name the bundle to
    /// unload.
    /// </summary>
    private int areaBackGroundID;

	public QuestSceneController()
	{
	}

	public override void EnableScene()
	{
		base.EnableScene();
			
		Singleton<ServerDataController>.Instance.InitConnectionList ();
		var questConnection = new QuestConnection ();
		var dataCheck = new DataCheck ();
		// Five master groups are queued, but only the quest listener has callbacks, and its
		// success callback builds the UI.
		Singleton<ServerDataController>.Instance.AddActionListeners (dataCheck.GetMastersActionListenerUser (), null, null);
		Singleton<ServerDataController>.Instance.AddActionListeners (dataCheck.GetMastersActionListenerEquip (), null, null);
		Singleton<ServerDataController>.Instance.AddActionListeners (dataCheck.GetMastersActionListenerGacha (), null, null);
		Singleton<ServerDataController>.Instance.AddActionListeners (dataCheck.GetMastersActionListenerGeneral (), null, null);
		Singleton<ServerDataController>.Instance.AddActionListeners(dataCheck.GetMastersActionListenerQuest (), () => {
			var globalMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();

			globalMenu.SetHeader();
			globalMenu.SetFooter(false);

			SetPanel ();

		}, () => {
			Debug.Log("QuestSceneController Error");
		});
		StartCoroutine (Singleton<ServerDataController>.Instance.ExecuteThread (0f));
	}

	public override void DisableScene(bool clearUI)
	{
		base.DisableScene(clearUI);

		var globalMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		globalMenu.EndTitleBar();
	}

	public void SetPanel ()
	{
        // Set to -1 so the first background request after entering the scene loads a texture.
        areaBackGroundID = -1;
		Debug.Log ("OpenQuestPanelType = " + Singleton<SystemManager>.Instance.openQuestPanelType);
		Debug.Log ("OpenQuestPanelId = " + Singleton<SystemManager>.Instance.openQuestPanelId);
		// 現在表示するクエスト画面について
		switch (Singleton<SystemManager>.Instance.openQuestPanelType) {
		case PanelType.World:
		// CharaStoryStage has no case of its own and, like any unknown value, falls through to the
		// world list.
		default:
			SetWorldPanel ();
			SetAllClearPanel ();
			break;
		case PanelType.Area:
			SetAreaPanel (Singleton<SystemManager>.Instance.openQuestPanelId);
			break;
		case PanelType.Stage:
			SetStagePanel (Singleton<SystemManager>.Instance.openQuestPanelId);
			break;
		case PanelType.CollectionEvent:
			SetCollectionEventPanel ();
			break;
		}
		// The request is consumed, so the next call shows the world list unless openQuestPanelType
		// is set again.
		Singleton<SystemManager>.Instance.openQuestPanelType = PanelType.World;
		Singleton<SystemManager>.Instance.openQuestPanelId = 0;
	}

	public void SetAreaBackGround(QuestAreaMasterViewModel area, bool isFade, Action endAction)
	{
		// Returns at once, still calling endAction, when there is no area, or when there is no
		// fade and the same background id is already requested.
		if (area == null || (!isFade && areaBackGroundID == area.BgId))
		{
			if (endAction != null)
				endAction();
			return;
		}
		var fadePanel = sharedUI.Insert<FadeInOutPanelManagerUI>("UI_Panel_FadeInOut", 1100, 1);
		fadePanel.Init();
		// With fade the screen always fades; inside the callback the texture reloads only if the
		// id differs, and the fade ends after loading succeeds or fails.
		fadePanel.FadeStartContinue(delegate()
			{
				if (areaBackGroundID != area.BgId)
				{
					SetAreaBackGround(area, delegate() {
						fadePanel.FadeEnd();
						endAction();
					});
				}
				else
				{
					fadePanel.FadeEnd();
					endAction();
				}
			},
			null, true);
	}

	public void SetAreaBackGround(QuestAreaMasterViewModel area, Action endAction)
	{
		var oldFileName = AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.QuestAreaBg, areaBackGroundID.ToString ());
		AssetBundleResourceLoader.UnloadByFileName(oldFileName);
		var filename = AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.QuestAreaBg, area.BgId.ToString ());
		areaBackGround.mainTexture = null;
		StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>(filename
			, (succeeded, tex) =>
			{
				areaBackGround.mainTexture = tex;
				if (endAction != null)
					endAction();
			}
		, (failed, reason) =>
			{
				Debug.LogError(failed + ":" + reason + " Bg_AreaBg_" + area.BgId);
				if (endAction != null)
					endAction();
			}
		, false));
        // The id is stored as soon as loading starts, so a second request for the same id made
        // meanwhile counts as already loaded.
        areaBackGroundID = area.BgId;
	}

	private void SetWorldPanel()
	{
		var panel = sceneUI.Push<WorldPanelManager>("UI_Panel_World", 1);
		panel.Init(true);

		// ここにフェードアウトを入れる
		var fadePanel = SceneController.sharedUI.Find<FadeInOutPanelManagerUI>("UI_Panel_FadeInOut");
		fadePanel.FadeEnd ();
	}

	private void SetAreaPanel(int worldId)
	{
		var world = Singleton<SystemManager>.Instance.masterData.QuestWorldMaster.FirstOrDefault (x => x.WorldId == worldId);
		if (world != null)
		{
			// Worlds 999 and 1000 get their own area panels, and every other world gets the common
			// area panel.
			SetAreaBackGround(Singleton<SystemManager>.Instance.masterData.QuestAreaMaster.FirstOrDefault(x => x.WorldId == world.WorldId), true, delegate() {
				switch(world.WorldId)
				{
				case 999:
					var panel2 = sceneUI.Push<SpecialAreaPanelManager>("UI_Panel_SpecialArea", 1);
					panel2.Init(false);
					break;
				case 1000:
					var mansionPanel = sceneUI.Push<MansionAreaPanelManager>("UI_Panel_MansionArea", 1);
					mansionPanel.Init();
					break;
				default:
					var panel = sceneUI.Push<AreaPanelManager>("UI_Panel_Area", 1);
					panel.Init(world, true);
					break;
				}
			});
		}
		else
		{
			Debug.LogError ("SetAreaPanel World NotFound " + worldId);
			SetWorldPanel ();
		}
	}

	private void SetStagePanel (int areaId)
	{
		var area = Singleton<SystemManager>.Instance.masterData.QuestAreaMaster.FirstOrDefault (x => x.AreaId == areaId);
		if (area != null)
		{
			SetAreaBackGround(area, true, () => {
				var stagePanel = sceneUI.Push<StagePanelManager>("UI_Panel_Stage", 1);
				// Leaving the stage panel returns to the area panel for the area's world, rebuilt
				// for ordinary worlds.
				stagePanel.Init(area, true, () => {
					sceneUI.Remove<StagePanelManager>("UI_Panel_Stage", 2);
					switch(area.WorldId)
					{
					case 999:
						var specialAreaPanel = sceneUI.Push<SpecialAreaPanelManager>("UI_Panel_SpecialArea", 1);
						specialAreaPanel.Init(false);
						break;
					case 1000:
                        var mansionPanel = sceneUI.Push<MansionAreaPanelManager>("UI_Panel_MansionArea", 1);
                        mansionPanel.Init();
                        break;
					default:
						var areasceneUI = sceneUI.Push<AreaPanelManager>("UI_Panel_Area", 1);
						areasceneUI.Init(Singleton<SystemManager>.Instance.masterData.QuestWorldMaster.First(x => x.WorldId == area.WorldId));
						break;
					}
				});
			});
		}
		else
		{
			Debug.LogError ("SetStagePanel Area NotFound " + areaId);
			SetWorldPanel ();
		}
	}

	public void SetCollectionEventPanel()
	{
		var panel = sceneUI.PushFromResources<CollectionEventIndexPanelManagerUI>("UI_Panel_CollectionEventIndex", "Event", 1);
		panel.Init();

		// ここにフェードアウトを入れる
		var fadePanel = SceneController.sharedUI.Find<FadeInOutPanelManagerUI>("UI_Panel_FadeInOut");
		fadePanel.FadeEnd ();
	}

	private void SetAllClearPanel ()
	{
		// The last world owns the highest master stage id below 1000000, and last_stage_id is the
		// highest such id among the user's records.
		var last_world_id = Singleton<SystemManager>.Instance.masterData.QuestStageMaster
			.OrderByDescending (x => x.StageId).Where (x => x.StageId < 1000000).FirstOrDefault ().WorldId; // とりあえずワールドに限った話なのでstageid見て弾く
		var last_stage_id = Singleton<SystemManager>.Instance.masterData.UserQuest
			.OrderByDescending (x => x.StageId).Where(x => x.StageId < 1000000).FirstOrDefault().StageId;
		var read = Singleton<SystemManager>.Instance.masterData.UserQuest.Count (x => x.WorldId == last_world_id && x.IsClear);
		var all = Singleton<SystemManager>.Instance.masterData.QuestStageMaster.Count (x => x.WorldId == last_world_id);

		// For example, with 20 of 20 stages cleared and AllWorldClear different from
		// last_stage_id, the panel is inserted and AllWorldClear is stored. It does not appear
		// again until last_stage_id changes.
		if (read == all && Singleton<SystemManager>.Instance.AllWorldClear != last_stage_id) {
			var panel = sceneUI.Insert<QuestAllClearPanelManagerUI> ("UI_Panel_QuestAllClear", 110, 1);
			Singleton<SystemManager>.Instance.AllWorldClear = last_stage_id;
		}
	}
}
