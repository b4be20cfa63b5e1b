/*
 * Scene controller that adds nothing to the inherited SceneController behaviour.
 */
using UnityEngine;
public class MasterDataDebugSceneController : SceneController {
}
