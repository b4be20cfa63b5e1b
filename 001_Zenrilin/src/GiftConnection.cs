/*
 * Builds request listeners for the gift box: opening, deleting and locking gifts, listing them,
 * and the normal and first-time login bonuses. Open and delete send a list of single-entry
 * objects, one per gift, while lock changes send a dictionary with an ID array. Open, lock and
 * delete success handlers only log. The list and bonus handlers store their replies on
 * Singleton<SystemManager>.Instance.masterData. The two login bonus listeners are built without a
 * failure callback.
 */
using UnityEngine;
using System.Collections.Generic;

using JsonFx.Json;

using static ZenrilinCode;

using Zenrilin.Core.ViewModel.Common;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;

using Assets.Common.Scripts.Util;

public class GiftConnection {

    public GiftConnection()
    {

    }

    // 報酬受取りAPI
    public ActionListener GetActionListenerUserGiftOpen(long[] giftIds)
    {
        // Wraps each ID in its own object. For example, giftIds {5, 9} becomes [{GiftId: 5},
        // {GiftId: 9}], and an empty array sends an empty list.
        var gifts = new List<Dictionary<string, object>>();

        foreach (long t in giftIds)
        {
            var gift = new Dictionary<string, object>();
            gift.Add("GiftId",t);
            gifts.Add(gift);
        }
        ActionListener listener = new ActionListener(
            "/gift/usergiftopen",
            gifts.ToArray(),
            SuccessGiftOpen,
            FailedDefault
                );
        return listener;
    }



    /// <summary>
    /// Only logs the reply, so masterData.UserGiftsInfo still shows the opened gifts until it is
    /// fetched again.
    /// </summary>
    public void SuccessGiftOpen(string connectionId, string result)
    {
        Debug.Log(result);
    }

    // ユーザー報酬情報取得
    public ActionListener GetActionListenerGetUserGifts()
    {
        var parameters = new Dictionary<string, object>();
        ActionListener listener = new ActionListener(
            "/gift/getusergift",
            parameters,
            SuccessGetUserGifts,
            FailedDefault
                );
        return listener;
    }

    private void SuccessGetUserGifts(string connectionId, string result)
    {
        ContentResponse<UserGiftInfoViewModel> jsonData = JsonUtil.DeserializeJsonData<ContentResponse<UserGiftInfoViewModel>>(result);
        // The whole gift info object replaces masterData.UserGiftsInfo.
        Singleton<SystemManager>.Instance.masterData.UserGiftsInfo = jsonData.AppData;
    }

    private void FailedDefault(string connectionId, string result)
    {
        // Logs only the connection ID and drops the response body.
        Debug.Log("Failed " + connectionId);
    }



    // 報酬ロック状態変更API
    public ActionListener GetActionListenerChangeLockStatus(long[] giftIds, bool isLock)
    {
        // Unlike open and delete, this call sends a single dictionary with all IDs under "GiftIds"
        // plus one IsLock flag that applies to every listed gift.
        var parameters = new Dictionary<string, object>();
        parameters["IsLock"] = isLock;
        parameters["GiftIds"] = giftIds;

        ActionListener listener = new ActionListener(
            "/gift/changelockstatus",
            parameters,
            SuccessChangeLockStatus,
            FailedDefault
                );
        return listener;
    }

    private void SuccessChangeLockStatus(string connectionId, string result)
    {
        Debug.Log(result);
    }

    // 報酬削除API
    public ActionListener GetActionListenerDeleteGift(long[] giftIds)
    {
        // Same per-gift object shape as opening: {7} becomes [{GiftId: 7}].
        var gifts = new List<Dictionary<string, object>>();

        foreach (long t in giftIds)
        {
            var gift = new Dictionary<string, object>();
            gift.Add("GiftId", t);
            gifts.Add(gift);
        }
        ActionListener listener = new ActionListener(
            "/gift/deletegift",
            gifts.ToArray(),
            SuccessDeleteGift,
            FailedDefault
                );
        return listener;
    }



    private void SuccessDeleteGift(string connectionId, string result)
    {
        Debug.Log(result);
    }

    /// <summary>
    /// ログインボーナス
    /// </summary>
    public ActionListener GetActionListenerLoginGift()
    {
        // Only a success callback is given, so this listener carries no failure handler.
        ActionListener listener = new ActionListener(
               "/gift/logingift",
               new Dictionary<string, object>(),
               SuccessLoginGift
                   );
        return listener;
    }
    
    private void SuccessLoginGift(string connectionId, string result)
    {
        ContentResponse<LoginGiftViewModel[]> responseJson = Assets.Common.Scripts.Util.JsonUtil.DeserializeJsonData<ContentResponse<LoginGiftViewModel[]>>(result);

        // The reply is an array of login bonus entries and replaces masterData.LoginGift.
        Singleton<SystemManager>.Instance.masterData.LoginGift = responseJson.AppData;
    }

    /// <summary>
    /// 初回ログインボーナス
    /// </summary>
    public ActionListener GetActionListenerBeginnerLoginGift()
    {
        ActionListener listener = new ActionListener(
               "/gift/beginnerlogingift",
               new Dictionary<string, object>(),
               SuccessBeginnerLoginGift
                   );
        return listener;
    }

    private void SuccessBeginnerLoginGift(string connectionId, string result)
    {
        BeginnerLoginGiftViewModel viewModel = Assets.Common.Scripts.Util.JsonUtil.DeserializeJsonData<ContentResponse<BeginnerLoginGiftViewModel>>(result).AppData;

        // A missing AppData means no first-time bonus. It is replaced by an empty model with
        // Available false, so masterData.BeginnerLoginGift is never left null after a success and
        // callers can test Available alone.
        if (viewModel == null) {
            viewModel =  new BeginnerLoginGiftViewModel();
            viewModel.Available = false;
        } else {
            viewModel.Available = true;
        }

        Singleton<SystemManager>.Instance.masterData.BeginnerLoginGift = viewModel;
    }
    
}
