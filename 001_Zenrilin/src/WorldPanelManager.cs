/*
 * Shows the ordinary quest worlds and opens a world's area panel when its button is tapped. Init
 * builds the scroll view, then sets the music and the title bar, whose callback leads to the
 * special-area panel. Tapping a world first sets the background for that world's first area. Only
 * in that callback is this panel replaced by the area panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class WorldPanelManager : UIPanelManager
{
	[SerializeField]
	private ScrollViewWorld scrollViewWorld = null;

	[HideInInspector]
	public QuestWorldMasterViewModel[] worlds;

	protected override void Awake()
	{
	}

	// Use this for initialization
	private void Start ()
	{
	
	}
	
	// Update is called once per frame
	private void Update ()
	{
	
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		// ワールドが押されていたら
		var button = caller.GetComponent<ButtonWorld> ();
		if (button != null)
		{
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// Without fade, a background id that is already requested is not reloaded, so the
			// panel swap then runs at once.
			Singleton<SceneManager>.Instance.GetSceneController<QuestSceneController>().SetAreaBackGround(Singleton<SystemManager>.Instance.masterData.QuestAreaMaster.FirstOrDefault(x => x.WorldId == button.world.WorldId), false, () => {
				sceneUI.Remove<WorldPanelManager>("UI_Panel_World", 2);
				var panel = sceneUI.Push<AreaPanelManager>("UI_Panel_Area", 1);
				panel.Init(button.world, true);
			});
		}
		else
		{
			base.HandleButton (caller);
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

	public void Init(bool isReset = true)
	{
		// 一度設定してもう一度設定しなおすのは無駄なのでisResetで初期化する
		if (worlds == null || isReset)
		{
			worlds = Singleton<SystemManager>.Instance.masterData.QuestWorldMaster.Where(x => x.WorldId != 999 && x.WorldId != 1000).ToArray();
			scrollViewWorld.Init (worlds);
		}
		Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.NomalQuest, true, 1f, 0.5f, 0);
		SetGlobalMenu();
	}

	public void SetGlobalMenu()
	{
		var globalMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		globalMenu.SetTitleBar("ワールド", null, () => {
			Singleton<SceneManager>.Instance.GetSceneController<QuestSceneController>().SetAreaBackGround(Singleton<SystemManager>.Instance.masterData.QuestAreaMaster.FirstOrDefault(x => x.WorldId == 999), false, () => {
				sceneUI.Remove<WorldPanelManager>("UI_Panel_World", 2);
				var panel2 = sceneUI.Push<SpecialAreaPanelManager>("UI_Panel_SpecialArea", 1);
				panel2.Init(false);
			});
		}, "quest_btn_ch_spe");
	}
}
