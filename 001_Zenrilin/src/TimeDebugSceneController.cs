/*
 * On enable, pushes the time debug panel and calls its Init before the panel is used.
 */
using UnityEngine;
public class TimeDebugSceneController : SceneController {
    public override void EnableScene() {
        base.EnableScene();
        var panelManager = sceneUI.Push<TimeDebugPanelManager>("UI_Panel_TimeDebug", 1);
        panelManager.Init();
    }
}
