/*
 * Asks whether to leave a failed battle for the shop. Cancel returns to the continue prompt, and
 * Shop hides this dialog and loads BattleShopScene through SceneManager. Slider and toggle events
 * go to UIPanelManager.
 */
using Assets.Common.Scripts;
using UnityEngine;

public class ContinueShopConfirmPanelManagerUI : UIPanelManager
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
			Singleton<GameplayController>.Instance.HideContinueShopConfirm();
			Singleton<GameplayController>.Instance.ShowContinue(-1);
			return;
		case "ShopButton":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// Unlike Cancel, this path does not reopen the continue panel. Only the shop scene is
			// requested after the dialog is hidden.
			Singleton<GameplayController>.Instance.HideContinueShopConfirm();
			Singleton<SceneManager>.Instance.AddAsynchronusScene("BattleShopScene");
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
