/*
 * Enables the effect debug scene: after base setup it pushes the effect debug panel and calls its
 * Init.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;

/// <summary>
/// エフェクトデバッグ用 SceneController
/// </summary>
public class EffectDebugSceneController : SceneController
{
    public override void EnableScene()
    {
        base.EnableScene();

        // スタートシーン
        EffectDebugPanelManager edpm = sceneUI.Push<EffectDebugPanelManager>("UI_Panel_Effect_Debug", 1);
        edpm.Init();
    }

}
