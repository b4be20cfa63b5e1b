/*
 * When the scene is enabled, runs the base setup, then pushes the archive panel and calls Init,
 * which rebuilds the whole list.
 */
using UnityEngine;

public class ArchiveCharacterSceneController : SceneController
{
    // -----------------------------------------------
    /// <summary>
    /// Enables the scene.
    /// </summary>
    public override void EnableScene()
    {
        base.EnableScene();
        var panel = sceneUI.Push<ArchiveCharacterPanelManager>("UI_Panel_ArchiveCharacterList", order:(int)SceneController.Order.Window);
        panel.Init();
    }
}
