/*
 * Debug entry point that pushes the base select panel on the debug scene's UI and initialises it.
 */
using UnityEngine;

public class FusionBaseSelectSceneDebug : MonoBehaviour {
    public void EventStart() {
        FusionBaseSelectPanelManager panelManager = Singleton<DebugScene>.Instance.sceneUI.Push<FusionBaseSelectPanelManager>("UI_Panel_FusionBaseSelect");
        panelManager.Init();
    }
}
