/*
 * Handles a two-button confirmation shown from the continue panel. Cancel goes back to the
 * continue panel, and Retire drops the losing panel and ends the run. Slider and toggle events are
 * handed to UIPanelManager.
 */
using Assets.Common.Scripts;
using UnityEngine;

public class ContinueConfirmPanelManagerUI : UIPanelManager
{
	protected override void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
		case "CancelButton":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
			Singleton<GameplayController>.Instance.HideContinueConfirm();
			// The -1 count is the same default that ContinuePanelManagerUI.Init takes, where a
			// negative value selects the unlimited-continue view.
			Singleton<GameplayController>.Instance.ShowContinue(-1);
			return;
		case "RetireButton":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// The LoosePanelManagerUI entry is popped before Retire runs. This way the loss panel
			// is already gone when GameplayController takes over.
			Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Pop<LoosePanelManagerUI>(2);
			Singleton<GameplayController>.Instance.Retire();
			return;
		}
		base.HandleButton(caller);
	}

	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
		switch (caller.name)
		{
		case "":
			return;
		}
		base.HandleSlider(caller);
	}

	protected override void HandleToggle(UIWidgetActionToggle caller)
	{
		switch (caller.name)
		{
		case "":
			return;
		}
		base.HandleToggle(caller);
	}
}
