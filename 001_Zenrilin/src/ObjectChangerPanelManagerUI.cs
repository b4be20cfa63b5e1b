/*
 * Test panel that draws four IMGUI buttons in a row at the top left, each 120 by 40 pixels. The
 * buttons forward Start, Stop, Pause and Resume to the assigned alpha changer controller. Button
 * widgets fall through to the base handler, except one with an empty name.
 */
using UnityEngine;

public class ObjectChangerPanelManagerUI : UIPanelManager
{
    public UILabel testLabel;
    public UISprite testSprite;
    public UIAlphaChangerController alphaChangerController;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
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
    /// <summary>
    /// OnGUI can run several times per frame, but GUI.Button returns true only for the event that
    /// completes a click, so each press calls the controller once.
    /// </summary>
    private void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 120, 40), "Start"))
        {
            alphaChangerController.ChangeStart();
        }
        if (GUI.Button(new Rect(120, 0, 120, 40), "Stop"))
        {
            alphaChangerController.Stop();
        }
        if (GUI.Button(new Rect(240, 0, 120, 40), "Pause"))
        {
            alphaChangerController.Pause();
        }
        if (GUI.Button(new Rect(360, 0, 120, 40), "Resume"))
        {
            alphaChangerController.Resume();
        }
    }
}
