/*
 * Debug entry point that pushes the character list panel onto the debug scene's UI and starts its
 * reveal with the quest-clear drop characters from master data, passing no callback.
 */
using UnityEngine;
using System.Linq;

public class ResultGetCharactersSceneDebug : MonoBehaviour
{
    public void EventStart()
    {
        ResultGetCharactersPanelManager panelManager = Singleton<DebugScene>.Instance.sceneUI.Push<ResultGetCharactersPanelManager>("UI_Panel_ResultGetCharacters", 1);
		panelManager.Init(Singleton<SystemManager>.Instance.masterData.QuestClear.DropCharacters.ToArray(), null);
    }
}
