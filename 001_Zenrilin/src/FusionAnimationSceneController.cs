using System;
using Object = UnityEngine.Object;

/// <summary>
/// Class for Transit Scene Animation It
/// </summary>
public class FusionAnimationSceneController : SceneController {

    /// <summary>
    /// SceneController.EnableScene
    /// </summary>
    public override void EnableScene() {
        // Base setup runs first so sceneUI is ready before the animation panel is pushed onto it.
        base.EnableScene();

        // The panel reads the fusion result and selected character ids from SystemManager, so both
        // must be set before this scene is enabled.
        var fusionAnimationPanel = sceneUI.Push<FusionAnimationPanelManager>("UI_Panel_FusionAnimation", 1);
        fusionAnimationPanel.Init();
    }
}
