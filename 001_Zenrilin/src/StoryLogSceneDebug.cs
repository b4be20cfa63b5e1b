/*
 * Debug harness that requests the currently selected story from the server. On success it opens
 * the backlog panel with every talk line of that story, resolving each speaker name from the story
 * data.
 */
using Assets.Common.Scripts.Master.ViewModel.Story;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StoryLogSceneDebug : MonoBehaviour {

    /// <summary>
    /// Speaker id that stands for the player rather than for a story image.
    /// </summary>
    const int USER_NAME_ID = 2;

    public void EventStart()
    {
        Singleton<ServerDataController>.Instance.InitConnectionList();

        Singleton<ServerDataController>.Instance.AddActionListener(new StoryConnection().GetActionListenerPlayStory(Singleton<SystemManager>.Instance.selectStoryId),
            () =>
            {
                StoryLogPanelManagerUI storyPanel =
                    Singleton<DebugScene>.Instance.sceneUI.Push<StoryLogPanelManagerUI>(UIConst.PANEL_STORY_LOG, 1);

                List<StoryLogPanelManagerUI.LogInfo> talks = new List<StoryLogPanelManagerUI.LogInfo>();
                foreach (StoryTalkMasterViewModel talk in Singleton<SystemManager>.Instance.masterData.StoryData.StoryTalkMaster)
                {
                    var info = new StoryLogPanelManagerUI.LogInfo
                    {
                        talkMaster = talk,
                        name = GetCharacterName(talk.NameId)
                    };

                    talks.Add(info);
                }

                storyPanel.Init(talks.ToArray());
            },
            () =>
            {
                Debug.LogError("Connection Error");
            });
        
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());

    }

    /// <summary>
    /// Id 2 gives the player's nickname, or "USER" when no user base data is loaded. Any other id
    /// is matched against StoryImageMaster by ImageId.
    /// </summary>
    private string GetCharacterName(int id)
    {
        if (id == USER_NAME_ID)
        {
            return Singleton<SystemManager>.Instance.masterData.UserBase == null
                ? "USER" : Singleton<SystemManager>.Instance.masterData.UserBase.NickName;
        }

        var storyImageMaster = Singleton<SystemManager>.Instance.masterData.StoryData.StoryImageMaster.FirstOrDefault(x => x.ImageId == id);
        // A null result makes the row show as narration, so a NameId with no matching image entry
        // is displayed without a speaker window.
        if (storyImageMaster == null) return null;

        return storyImageMaster.Name;
    }
}
