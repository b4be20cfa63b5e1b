/*
 * Debug harness that pushes the name-input panel with the invitation field shown, and draws two
 * on-screen buttons that re-run Init with the field shown or hidden.
 */
using UnityEngine;

public class InputNameSceneDebug : MonoBehaviour
{
    private InputNamePanelManager inputNamePanel;

    public void EventStart()
    {
        inputNamePanel = Singleton<DebugScene>.Instance.sceneUI.Push<InputNamePanelManager>(UIConst.PANEL_INPUT_NAME, 1);
        inputNamePanel.Init(true);
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "Invitation"))
        {
            inputNamePanel.Init(true);
        }

        if (GUI.Button(new Rect(100, 0, 100, 100), "NotInvitation"))
        {
            inputNamePanel.Init(false);
        }
    }

}
