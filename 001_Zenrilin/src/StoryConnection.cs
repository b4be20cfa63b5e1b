/*
 * Requests story data from /story/playstory by story id. On success it deserializes a
 * StoryInfoMasterViewModel, runs each StoryTalkMaster body through ConvertItem.ConvertSymbol in
 * place, and stores the result in masterData.StoryData. Unlike the other connections it does not
 * derive from DefaultConnection, and it logs failures through its own FailedDefault.
 */
using System.Collections.Generic;
using Assets.Common.Scripts.Master.ViewModel.Story;
using Assets.Common.Scripts.Util;
using UnityEngine;
using Assets.Common.Scripts.Core;

public class StoryConnection
{
    public StoryConnection()
    {
    }

    public ActionListener GetActionListenerPlayStory(int storyId)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        param["StoryId"] = storyId;

        ActionListener tempListener = new ActionListener("/story/playstory", param, SuccessClear, FailedDefault);
        return tempListener;
    }

    private void SuccessClear(string connectionId, string result)
    {
        ContentResponse<StoryInfoMasterViewModel> resultResponse = JsonUtil.DeserializeJsonData<ContentResponse<StoryInfoMasterViewModel>>(result);

        StoryInfoMasterViewModel modelData = resultResponse.AppData;

        ConvertItem convertItem = new ConvertItem();

        // エスケープシーケンスを変換する.
        foreach (var item in modelData.StoryTalkMaster)
        {
            item.Body = convertItem.ConvertSymbol(item.Body);
        }

        // Assignment comes after the loop, so masterData never holds unconverted bodies. A null
        // StoryTalkMaster makes the foreach throw before anything is stored.
        Singleton<SystemManager>.Instance.masterData.StoryData = modelData;
        UnityEngine.Debug.Log("Success " + result);
    }

    private void FailedDefault(string connectionId, string result)
    {
        UnityEngine.Debug.Log("Failed " + connectionId);
    }
}
