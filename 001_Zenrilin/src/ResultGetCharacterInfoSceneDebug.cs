/*
 * Debug entry point that pushes the character info panel onto the debug scene's UI and initializes
 * it with the first equipped character, with animation and no callback.
 */
using UnityEngine;

public class ResultGetCharacterInfoSceneDebug : MonoBehaviour
{
    public void EventStart()
    {
        ResultGetCharacterInfoPanelManager panelManager = Singleton<DebugScene>.Instance.sceneUI.Push<ResultGetCharacterInfoPanelManager>("UI_Panel_ResultGetCharacterInfo", 1);
        panelManager.Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[0], true, null);
    }
}
