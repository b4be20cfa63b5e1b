/*
 * Debug entry point that pushes the rank-up panel onto the debug scene's UI and initializes it
 * without a completion callback.
 */
using UnityEngine;

public class ResultRankUpSceneDebug : MonoBehaviour
{
    public void EventStart()
    {
        ResultRankUpPanelManager panelManager = Singleton<DebugScene>.Instance.sceneUI.Push<ResultRankUpPanelManager>("UI_Panel_ResultRankUp", 1);
        panelManager.Init(null);        
    }
}
