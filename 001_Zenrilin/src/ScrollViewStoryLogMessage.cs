/*
 * Fills a pooled scroll view with one StoryLogMessage per log entry. It clears earlier rows first,
 * skips entries whose talk body is null or empty, and then resets the scroll position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollViewStoryLogMessage : PoolManagerScrollView<StoryLogMessage>
{
    public List<StoryLogMessage> logMessages
    {
        get { return objects; }
    }

    // Init
    public void Init(StoryLogPanelManagerUI.LogInfo[] logs)
    {
        AllDelete();

        foreach (var log in logs)
        {
            if (string.IsNullOrEmpty(log.talkMaster.Body))
            {
                continue;
            }

            StoryLogMessage item = AddObject();
            item.Init(log);
        }

        ResetPostion();
    }
}
