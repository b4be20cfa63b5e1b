/*
 * Debug harness that pushes the tutorial opening panel and starts it from step one.
 */
using UnityEngine;

public class TutorialOpeningSceneDebug : MonoBehaviour {

    public void EventStart()
    {
        // パネル生成
        TutorialOpeningPanelManager tutorialOP = Singleton<DebugScene>.Instance.sceneUI.Push<TutorialOpeningPanelManager>(UIConst.PANEL_TUTORIAL_OPENING, 1);
        tutorialOP.Init();
    }
}
