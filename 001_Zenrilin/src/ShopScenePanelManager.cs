/*
 * A panel with no behaviour of its own: Awake is empty, so base.Awake is skipped, and each handler
 * swallows controls with an empty name while passing every other button, slider or toggle to the
 * base class.
 */
using Zenrilin.Core.ViewModel.Quest;
using UnityEngine;
using Zenrilin.Core.ViewModel.User;

public class ShopScenePanelManager : UIPanelManager
{
    protected override void Awake()
    {
    }

    #region Manager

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

    #endregion

}
