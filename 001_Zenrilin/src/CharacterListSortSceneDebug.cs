/*
 * Debug hook that pushes the character sort panel with the saved character sort type and no
 * callback.
 */
using UnityEngine;

public class CharacterListSortSceneDebug : MonoBehaviour 
{
    public void EventStart()
    {
        var characterListSortPanelManager = Singleton<DebugScene>.Instance.sceneUI.Push<CharacterListSortPanelManager>("UI_Panel_CharacterListSort",1);

        characterListSortPanelManager.Init(Singleton<SystemManager>.Instance.CharacterSortType,null);
    }
}
