/*
 * Result scene panel that runs no Awake setup of its own. It passes every button, slider and
 * toggle to the base handlers, except widgets with an empty name, which are ignored.
 */
using UnityEngine;

public class GachaResultScenePanelManager : UIPanelManager
{
    /// <summary>
    /// The empty override replaces the base class Awake, so that setup does not run for this panel.
    /// </summary>
    protected override void Awake() { }

    /// <summary>
    /// Buttonの処理
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "":
                break;
            default:
                base.HandleButton(caller);
                break;
        }
    }

    /// <summary>
    /// Sliderの処理
    /// </summary>
    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        switch (caller.name)
        {
            case "":
                break;
            default:
                base.HandleSlider(caller);
                break;
        }
    }

    /// <summary>
    /// Toggleの処理
    /// </summary>
    protected override void HandleToggle(UIWidgetActionToggle caller)
    {
        switch (caller.name)
        {
            case "":
                break;
            default:
                base.HandleToggle(caller);
                break;
        }
    }
}
