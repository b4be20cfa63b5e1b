/*
 * Scene controller type that GameplayController looks up to reach the battle scene's UI stack.
 */
using UnityEngine;

public class GameSceneController : SceneController {

	public GameSceneController() {
	}
}
