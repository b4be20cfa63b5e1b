/*
 * Prepares the quest requests: the user's quest progress, guest users, quest start, stamina
 * consumption, clear and battle statistics. Replies for progress, guest users, start and clear are
 * parsed and stored on the SystemManager singleton's masterData, while stamina consumption and the
 * statistics report use SuccessData from DefaultConnection; every request here uses its
 * FailedData. The clear and statistics requests build their parameters from
 * masterData.UserQuestKpiViewModel, which must therefore be filled before either method is called.
 */
using Zenrilin.Core.ViewModel.Quest;
using Assets.Common.Scripts.Util;

/// <summary>
/// クエスト接続
/// </summary>
public class QuestConnection : DefaultConnection
{
    /// <summary> フレンドユーザー情報 </summary>
    private QuestGuestUserViewModel[] guestUsers;
    public QuestConnection()
    {

    }

    /// <summary>
    /// クエスト情報取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerGetQuest()
    {
        var action = new ActionListener("/quest/getquest",
            new System.Collections.Generic.Dictionary<string, object>(), SuccessGetQuest, FailedData);
        return action;
    }
    private void SuccessGetQuest(string connectionId, string result)
    {
        // The reply is an array of UserQuestStageViewModel, stored whole on masterData.UserQuest
        // and then logged raw.
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<UserQuestStageViewModel[]>>(result);
        Singleton<SystemManager>.Instance.masterData.UserQuest = resultData.AppData;
        UnityEngine.Debug.Log("Success " + result);
    }

    /// <summary>
    /// フレンドユーザー情報取得
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerGetGuestUsers()
    {
        var action = new ActionListener("/quest/getguestusers",
            new System.Collections.Generic.Dictionary<string, object>(), SuccessGetGuestUsers, FailedData);
        return action;
    }
    private void SuccessGetGuestUsers(string connectionId, string result)
    {
        // The reply is a single QuestHelpViewModel, not an array of guest users, and is stored as
        // masterData.QuestGuestUsers.
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<QuestHelpViewModel>>(result);
        Singleton<SystemManager>.Instance.masterData.QuestGuestUsers = resultData.AppData;
    }

    /// <summary>
    /// クエスト開始
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerQuestStart(int stageId,int partyId ,int guestGameId, long guestEquipId)
    {
        // The stage, party and guest ids all go out as parameters; guestEquipId is sent as a long
        // while the other three are ints.
        var action = new ActionListener("/quest/queststart",
            new System.Collections.Generic.Dictionary<string, object>()
            {
                { "StageId",stageId },
                { "PartyId",partyId },
                { "GuestGameId",guestGameId },
                { "GuestEquipId",guestEquipId }
            }, SuccessStart, FailedData);
        return action;
    }
    private void SuccessStart(string connectionId, string result)
    {
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<QuestStartViewModel>>(result);
        Singleton<SystemManager>.Instance.masterData.QuestStart = resultData.AppData;
    }

    /// <summary>
    /// クエストスタミナ消費
    /// </summary>
    /// <returns></returns>
    public ActionListener GetActionListenerQuestStaminaConsumption(int stageId,long questStartId)
    {
        // Both ids are sent as given; the reply is handled by SuccessData, so this class stores
        // nothing from it.
        var action = new ActionListener("/quest/queststaminaconsumption",
            new System.Collections.Generic.Dictionary<string, object>()
            {
                { "StageId",stageId },
                { "QuestStartId",questStartId }
            }, SuccessData, FailedData);
        return action;
    }

    /// <summary>
    /// クエストクリア
    /// </summary>
    /// <param name="questStartId"></param>
    /// <returns></returns>
    public ActionListener GetActionListenerClear(long questStartId)
    {
        // Every KPI value is read from masterData.UserQuestKpiViewModel while this method runs, so
        // that model must be populated first; QuestStartId, however, comes from the argument
        // rather than the KPI model, unlike in GetActionListenerBattleKpi.
        var action = new ActionListener("/quest/clear",
            new System.Collections.Generic.Dictionary<string, object>()
            {
                                { "QuestStartId",questStartId },
                                { "StageId", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.StageId },
                                { "TurnNum", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.TurnNum },
                                { "BreakMonsterNum", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.BreakMonsterNum },
                                { "MaxCombo", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.MaxCombo },
                                { "TotalCombo", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.TotalCombo },
                                { "MaxDamage", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.MaxDamage },
                                { "TotalDamage", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.TotalDamage },
            }, SuccessClear, FailedData);
        return action;
    }
    private void SuccessClear(string connectionId, string result)
    {
        var resultData = JsonUtil.DeserializeJsonData<ContentResponse<QuestClearViewModel>>(result);
        // Replaces any earlier masterData.QuestClear with this reply, then logs the raw JSON;
        // there is no exception handling here.
        Singleton<SystemManager>.Instance.masterData.QuestClear = resultData.AppData;
        UnityEngine.Debug.Log("Success " + result);
    }

    public ActionListener GetActionListenerBattleKpi()
    {
        // Sends the same eight keys as the clear request, all taken from the KPI model including
        // QuestStartId, and lets SuccessData handle the reply.
        var action = new ActionListener("/quest/userquestkpi",
            new System.Collections.Generic.Dictionary<string, object>()
            {
                { "QuestStartId",Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.QuestStartId },
                { "StageId", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.StageId },
                { "TurnNum", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.TurnNum },
                { "BreakMonsterNum", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.BreakMonsterNum },
                { "MaxCombo", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.MaxCombo },
                { "TotalCombo", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.TotalCombo },
                { "MaxDamage", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.MaxDamage },
                { "TotalDamage", Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.TotalDamage },
            }, SuccessData, FailedData);
        return action;
    }
}
