/*
 * Builds ActionListeners for four tutorial endpoints: creating the user with a nickname, running
 * the tutorial gacha, starting the tutorial quest and ending the tutorial. Each method packs its
 * parameters into a dictionary and pairs the path with success and failure handlers, and every
 * failure goes to the inherited FailedData. The gacha and quest-start handlers deserialize
 * ContentResponse<T> and store AppData on the SystemManager singleton. The inituser and
 * tutorialend requests rely on the inherited SuccessData instead.
 */
using System.Collections.Generic;
using Zenrilin.Core.ViewModel.Master;
using UnityEngine;
using Assets.Common.Scripts.Core;
using Assets.Common.Scripts.Util;
using Zenrilin.Core.ViewModel.Gacha;

/// <summary>
/// コネクション情報
/// </summary>
public class TutorialConnection : DefaultConnection
{
    //マスタデータ取得者
    public TutorialConnection()
    {
    }

    /// <summary>
    /// UserInfoの作成
    /// </summary>
    public ActionListener GetActionListenerInituser(string userName)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        // The chosen name is sent under the NickName key as given; no trimming or length check
        // happens here.
        param["NickName"] = userName;

        ActionListener tempListener = new ActionListener("/tutorial/inituser", param, SuccessData, FailedData);
        return tempListener;
    }

    /// <summary>
    /// チュートリアルガチャ
    /// </summary>
	public ActionListener GetActionListenerGachaexecute()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        ActionListener tempListener = new ActionListener("/tutorial/gachaexecute", param, SuccessGachaExecute, FailedData);
        return tempListener;
    }

    /// <summary>
    /// チュートリアルガチャ
    /// </summary>
    private void SuccessGachaExecute(string connectionId, string result)
    {
        ContentResponse<GachaResultViewModel> resultResponse = JsonUtil.DeserializeJsonData<ContentResponse<GachaResultViewModel>>(result);
        // The gacha result goes on SystemManager itself, not on masterData like the quest start
        // result, so readers must look there.
        Singleton<SystemManager>.Instance.GachaResult = resultResponse.AppData;
    }

    /// <summary>
    /// チュートリアル開始
    /// </summary>
    public ActionListener GetActionListenerQueststart()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        ActionListener tempListener = new ActionListener("/tutorial/queststart", param, SuccessStart, FailedData);
        return tempListener;
    }

    /// <summary>
    /// チュートリアル開始
    /// </summary>
    private void SuccessStart(string connectionId, string result)
    {
        ContentResponse<QuestStartViewModel> resultResponse = JsonUtil.DeserializeJsonData<ContentResponse<QuestStartViewModel>>(result);
        // Each quest start overwrites masterData.QuestStart with the newest response.
        Singleton<SystemManager>.Instance.masterData.QuestStart = resultResponse.AppData;
    }

    /// <summary>
    /// チュートリアル終了
    /// </summary>
    public ActionListener GetActionListenerEnd()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        // Ending the tutorial stores nothing locally; both outcomes go to the inherited handlers.
        ActionListener tempListener = new ActionListener("/tutorial/tutorialend", param, SuccessData, FailedData);
        return tempListener;
    }
}
