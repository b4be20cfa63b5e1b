/*
 * Enables the premium animation scene by calling EndAll on the global menu scene controller, then
 * pushing and initialising the premium animation panel.
 */
using UnityEngine;

public class PremiumGachaAnimationSceneController : SceneController {

    public override void EnableScene()
    {
        base.EnableScene();
        Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>().EndAll();
		PremiumGachaAnimationPanelManager premiumGachaManager = sceneUI.Push<PremiumGachaAnimationPanelManager>("UI_Panel_PremiumGachaAimation",1);
        premiumGachaManager.Init();
    }
}
