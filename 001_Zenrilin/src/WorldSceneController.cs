using UnityEngine;

/// <summary>
/// Holds no state or behaviour of its own beyond SceneController.
/// </summary>
public class WorldSceneController : SceneController {

	// Use this for initialization
	public WorldSceneController () {
	
	}
	
}
