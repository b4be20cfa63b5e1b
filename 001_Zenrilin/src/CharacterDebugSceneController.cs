/*
 * Enables the character debug scene: after base setup it pushes the character debug panel and
 * calls its Init.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;

/// <summary>
/// キャラクターデバッグ用 SceneController
/// </summary>
public class CharacterDebugSceneController : SceneController
{
    public override void EnableScene()
    {
        base.EnableScene();

        // スタートシーン
        CharacterDebugPanelManager cdpm = sceneUI.Push<CharacterDebugPanelManager>("UI_Panel_CharacterDebug", 1);
		cdpm.Init();
    }

}
