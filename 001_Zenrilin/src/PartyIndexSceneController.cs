/*
 * Scene controller type with no members beyond SceneController.
 */
using UnityEngine;


public class PartyIndexSceneController : SceneController {

}
