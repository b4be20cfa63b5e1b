/*
 * Test panel for a SwitchGroup that draws two rows of five IMGUI buttons at the top left, each 120
 * by 40 pixels. The first row calls SwitchActive with a single number from 1 to 5. The second row
 * tries the array overload, SetActive and SetAllActive. Three public int methods log the number
 * they receive.
 */
using UnityEngine;

public class SwitchObjectPanelManagerUI : UIPanelManager
{
    public SwitchGroup switchGroup;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "":
                return;
            default:
                break;
        }
        base.HandleButton(caller);
    }
    private void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 120, 40), "SwitchActive1"))
        {
            switchGroup.SwitchActive(1);
        }
        if (GUI.Button(new Rect(120, 0, 120, 40), "SwitchActive2"))
        {
            switchGroup.SwitchActive(2);
        }
        if (GUI.Button(new Rect(240, 0, 120, 40), "SwitchActive3"))
        {
            switchGroup.SwitchActive(3);
        }
        if (GUI.Button(new Rect(360, 0, 120, 40), "SwitchActive4"))
        {
            switchGroup.SwitchActive(4);
        }
        if (GUI.Button(new Rect(480, 0, 120, 40), "SwitchActive5"))
        {
            switchGroup.SwitchActive(5);
        }
        // The second row starts at y 40, directly below the first.
        if (GUI.Button(new Rect(0, 40, 120, 40), "SwitchActive2_3"))
        {
            switchGroup.SwitchActive(new int[] { 2, 3 });
        }
        if (GUI.Button(new Rect(120, 40, 120, 40), "SetActive_1"))
        {
            switchGroup.SetActive(1, true);
        }
        if (GUI.Button(new Rect(240, 40, 120, 40), "SetActive_1_5"))
        {
            switchGroup.SetActive(new int[] { 1, 5 }, true);
        }
        if (GUI.Button(new Rect(360, 40, 120, 40), "AllActive"))
        {
            switchGroup.SetAllActive(true);
        }
        if (GUI.Button(new Rect(480, 40, 120, 40), "AllNonActive"))
        {
            switchGroup.SetAllActive(false);
        }
    }

    /// <summary>
    /// Each of these three methods writes its label and argument to the Unity console and changes
    /// no state.
    /// </summary>
    public void StartEvent(int a)
    {
        Debug.Log("StartEvent:" + a);
    }

    public void EnableEvent(int a)
    {
        Debug.Log("EnableEvent:" + a);
    }

    public void DisableEvent(int a)
    {
        Debug.Log("DisableEvent:" + a);
    }

}
