/*
 * Debug entry point that pushes the party character list onto the debug scene's UI stack and
 * initialises it, rebuilding the list by default.
 */
using UnityEngine;

public class PartyCharacterListSceneDebug : MonoBehaviour
{
    public void EventStart()
    {
        var target = Singleton<DebugScene>.Instance.sceneUI.Push<PartyCharacterListPanelManager>("UI_Panel_PartyCharacterList", 1);
        target.Init();
    }
}
