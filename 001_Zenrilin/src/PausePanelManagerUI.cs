using UnityEngine;

/// <summary>
/// The battle's pause menu. GameplayController.Pause has stopped the game's time before pushing
/// it; the element wheel is hidden while it is open. Button_Return goes back to the battle,
/// Button_Retire gives the battle up.
/// </summary>
public class PausePanelManagerUI : UIPanelManager
{
	protected override void OnInsertStart()
	{
		Singleton<WheelElementsUI>.Instance.Hide();
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
		case "Button_Return":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
			Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Pop<PausePanelManagerUI>(2);
			Singleton<GameplayController>.Instance.UnPause();
			return;
		// Retire restores the time itself and shows the wheel again.
		case "Button_Retire":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Pop<PausePanelManagerUI>(2);
			Singleton<GameplayController>.Instance.Retire();
			return;
		}
		base.HandleButton(caller);
	}
}
