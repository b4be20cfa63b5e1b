/*
 * The pause button pauses gameplay, and the scene UI's starting depth is synced to this panel's
 * depth on insert.
 */
using UnityEngine;

public class GamePanelManager : UIPanelManager {

	protected override void Awake() {
		base.Awake();
	}

	public void PauseButonTap() {
		Singleton<GameplayController>.Instance.Pause();
	}

	protected override void OnInsertStart() {
		Singleton<GameplayController>.Instance.gameSceneController.sceneUI.initialDepth = panel.depth;
	}
}
