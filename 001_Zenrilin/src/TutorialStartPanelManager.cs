/*
 * Panel whose button, slider and toggle handlers each match only an empty caller name, do nothing
 * for it, and pass every other caller to the base panel handlers.
 */
using UnityEngine;

public class TutorialStartPanelManager : UIPanelManager
{
    /// <summary>
    /// Overrides the base Awake with an empty body, so base initialization in Awake does not run
    /// for this panel.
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

    #region イベント

    /// <summary>
    /// ボタン
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            // A widget whose name is empty stops here instead of reaching the base handler.
            case "":

                break;

            default:
                base.HandleButton(caller);
                break;
        }
    }

    /// <summary>
    /// スライダー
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
    /// トグル
    /// </summary>
    /// <param name="caller"></param>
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
