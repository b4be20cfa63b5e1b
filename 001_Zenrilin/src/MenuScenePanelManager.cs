/*
 * Menu-screen panel manager that routes button, slider and toggle events by the caller's name,
 * passing every name except the single case label on to the UIPanelManager handlers.
 */
using UnityEngine;

/// <summary>
/// メニュー画面のパネル管理コントローラー
/// </summary>
public class MenuScenePanelManager : UIPanelManager
{
    /// <summary>
    /// Empty override, so whatever the base class Awake does is skipped for this panel manager.
    /// </summary>
    protected override void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            // A caller with exactly this name is consumed here and never reaches the base handler.
            case "":
                break;
            default:
                base.HandleButton(caller);
                break;
        }
    }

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
