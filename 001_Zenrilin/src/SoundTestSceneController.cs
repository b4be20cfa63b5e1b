/*
 * When the sound test scene is enabled, it ends the global menu scene controller if one is found.
 */
using UnityEngine;

public class SoundTestSceneController : SceneController {

	public override void EnableScene() {
		var globalMenuSceneController = SceneManager.Instance.GetSceneController<GlobalMenuSceneController>();
		if (globalMenuSceneController != null) globalMenuSceneController.EndAll();
	}
}
