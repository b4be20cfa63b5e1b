/*
 * Scene controller whose EnableScene override only calls the base version.
 */
using UnityEngine;
public class UserAgentInfomationSceneController : SceneController {
    public override void EnableScene() {
        base.EnableScene();
    }
}
