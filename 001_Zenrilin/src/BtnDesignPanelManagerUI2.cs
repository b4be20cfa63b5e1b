/*
 * Panel manager whose Awake override does nothing; its button, slider and toggle handlers stop a
 * widget whose name is the empty string and pass every other widget on to the base UIPanelManager
 * handling.
 */
using UnityEngine;
public class BtnDesignPanelManagerUI2 : UIPanelManager {

    /// <summary>
    /// This empty override replaces the base Awake, and the base version is not called from here.
    /// </summary>
    protected override void Awake() {
    }

    // Use this for initialization
    void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    protected override void HandleButton(UIWidgetActionButton caller) {
        switch (caller.name) {

            // A widget named by the empty string stops here and never reaches the base handler.
            case "":
                break;

            default:
                base.HandleButton(caller);
                break;
        }
    }

    protected override void HandleSlider(UIWidgetActionSlider caller) {
        switch (caller.name) {

            case "":
                break;

            default:
                base.HandleSlider(caller);
                break;
        }
    }

    protected override void HandleToggle(UIWidgetActionToggle caller) {
        switch (caller.name) {

            case "":
                break;

            default:
                base.HandleToggle(caller);
                break;
        }
    }
}
