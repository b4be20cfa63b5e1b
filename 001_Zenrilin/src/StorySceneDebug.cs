/*
 * Debug harness that builds story data from a JSON text asset instead of the server, and opens the
 * main story panel with it.
 */
using UnityEngine;
using Assets.Common.Scripts.Util;
using Assets.Common.Scripts.Master.ViewModel.Story;

public class StorySceneDebug : MonoBehaviour
{
    public TextAsset storyMasterJosn;

    public void EventStart()
    {
        StoryInfoMasterViewModel data = JsonUtil.DeserializeJsonData<StoryInfoMasterViewModel>(storyMasterJosn.text);

        StoryMainPanelManager panel = Singleton<DebugScene>.Instance.sceneUI.Push<StoryMainPanelManager>(UIConst.PANEL_STORY_MAIN, 1);
        panel.Init(data);
    }

}
