/*
 * Backlog panel that hands its log entries to the scroll view and removes itself when its close
 * button is pressed.
 */
using Assets.Common.Scripts.Master.ViewModel.Story;
using UnityEngine;

public class StoryLogPanelManagerUI : UIPanelManager
{
    [SerializeField]
    private ScrollViewStoryLogMessage ScrollViewLog;

    /// <summary>
    /// One backlog row, where a null name marks the row as narration.
    /// </summary>
    public struct LogInfo
    {
        public StoryTalkMasterViewModel talkMaster;
        public string name;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Close":
                // The panel removes itself by its own panel name.
                sceneUI.Remove<StoryLogPanelManagerUI>(name);
                break;

            default:
                base.HandleButton(caller);
                break;
        }
    }

    public void Init(StoryLogPanelManagerUI.LogInfo[] logs)
    {
        ScrollViewLog.Init(logs);
    }
}
