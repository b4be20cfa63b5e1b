/*
 * Debug entry point that pushes the item panel onto the debug scene's UI and shows the first
 * quest-clear reward item, with no callback.
 */
using UnityEngine;

public class ResultGetItemSceneDebug : MonoBehaviour
{
    public void EventStart()
    {
        ResultGetItemPanelManager panelManager = Singleton<DebugScene>.Instance.sceneUI.Push<ResultGetItemPanelManager>("UI_Panel_ResultGetItem", 1);
        panelManager.Init(Singleton<SystemManager>.Instance.masterData.QuestClear.RewardItems[0], null);
    }
}
