/*
 * Scene controller that, when enabled, pushes the evolution animation panel and initialises it
 * with the currently selected evolution.
 */
using Zenrilin.Core.ViewModel.Master;

public class EvolutionAnimationSceneController : SceneController
{
    public override void EnableScene()
    {
        base.EnableScene();

        // 画面作成
        var target = sceneUI.Push<EvolutionAnimationPanelManager>("UI_Panel_EvolutionAnimation", 1);
        target.Init();
    }
}
