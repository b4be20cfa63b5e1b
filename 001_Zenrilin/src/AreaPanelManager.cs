/*
 * Shows the area list of one quest world and routes taps: the map button returns to the world
 * list, an area button swaps this panel for that area's stage panel, and the title-bar callback
 * switches to the special-area panel once its background is set. Init fills the scroll view and
 * world label, then always resets music and the title bar. Re-entry paths therefore call Init even
 * when nothing needs rebuilding.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AreaPanelManager : UIPanelManager
{
	[SerializeField]
	private ScrollViewArea scrollViewArea = null;

	[SerializeField]
	private UILabel worldNameLabel = null;

	[HideInInspector]
	public QuestWorldMasterViewModel world;

	protected override void Awake()
	{

	}

	private void Start ()
	{
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
			case "Button_Map":
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);//ButtonPush
				sceneUI.Pop(2);
				var panel = sceneUI.Push<WorldPanelManager>("UI_Panel_World", 1);
				panel.Init(true);
				break;
			default: 
				// ここから下はエリアにのみ適応される
				var button = caller.GetComponent<ButtonArea> ();
				if (button != null)
				{
					Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
					sceneUI.Remove<AreaPanelManager>("UI_Panel_Area", 2);
					var stagePanel = sceneUI.Push<StagePanelManager>("UI_Panel_Stage", 1);
					// When the stage panel is left, it pushes this panel again with a null world
					// and isReset false. Init then leaves the list and label as they were and only
					// resets the music and the title bar.
					stagePanel.Init(button.area, true, () => {
						sceneUI.Remove<StagePanelManager>("UI_Panel_Stage", 2);
						var areasceneUI = sceneUI.Push<AreaPanelManager>("UI_Panel_Area", 1);
						areasceneUI.Init(null, false);
					});
				}
				else
				{
					base.HandleButton (caller);
				}
				break;
		}
	}

	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
		switch (caller.name)
		{
			default:				base.HandleSlider (caller);				break;
		}
	}

	protected override void HandleToggle(UIWidgetActionToggle caller)
	{
		switch (caller.name)
		{
			default:				base.HandleToggle (caller);				break;
		}
	}

	public void Init(QuestWorldMasterViewModel world,bool isReset = true)
	{
		if (this.world != world)
		{
			// 一度設定してもう一度設定しなおすのは無駄なのでisResetで初期化する
			if (isReset)
			{
				this.world = world;
				// Areas of this world are listed highest AreaId first; for example, area ids 101,
				// 102 and 103 arrive as 103, 102, 101.
				var worldArray = Singleton<SystemManager> .Instance.masterData.QuestAreaMaster.Where (x => x.WorldId == world.WorldId).OrderByDescending(x => x.AreaId).ToArray();

				scrollViewArea.Init (worldArray);

				worldNameLabel.text = world.Name;
			}
		}
		Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.NomalQuest, true, 0f, 0f, 0);
		SetGlobalMenu();
	}

	public void SetGlobalMenu()
	{
		var globalMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		globalMenu.SetTitleBar("ノーマルクエスト", null, () => {
			// The first area master row with WorldId 999 supplies the background, and the panel
			// swap waits in the callback until that background is set.
			Singleton<SceneManager>.Instance.GetSceneController<QuestSceneController>().SetAreaBackGround(Singleton<SystemManager>.Instance.masterData.QuestAreaMaster.FirstOrDefault(x => x.WorldId == 999), false, () => {
				sceneUI.Remove<AreaPanelManager>("UI_Panel_Area", 2);
				var panel2 = sceneUI.Push<SpecialAreaPanelManager>("UI_Panel_SpecialArea", 1);
				panel2.Init(true);
			});
		}, "quest_btn_ch_spe");
	}
}
