/*
 * Debug entry point that pushes the character sale panel onto the debug scene's UI stack and
 * initialises it.
 */
using UnityEngine;

public class CharacterSaleSceneDebug : MonoBehaviour
{
    public void EventStart()
    {
        var target = Singleton<DebugScene>.Instance.sceneUI.Push<CharacterSalePanelManager>("UI_Panel_CharacterSale", 1);
        target.Init();
    }
}
