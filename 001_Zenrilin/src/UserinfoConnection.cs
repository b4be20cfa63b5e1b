/*
 * Builds ActionListeners for /user endpoints. Some load the player's base data, equipped
 * characters, parties, party members, friends, passive skills and device token. Others set the
 * device token, fetch the day-change expiry time and change character lock flags. Each public
 * method fills a parameter dictionary, pairs the path with success and failure handlers, and
 * returns the listener. Success handlers deserialize the JSON into ContentResponse<T> and write
 * AppData into a matching field of SystemManager's masterData. Local failure handlers only log the
 * connection id, and some requests use the inherited FailedData instead.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Common.Scripts.Core;
using Assets.Common.Scripts.Util;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;
using System;

/// <summary>
/// コネクション情報
/// </summary>
public class UserinfoConnection : DefaultConnection
{
    //マスタデータ取得者
    public UserinfoConnection()
    {
    }

    /// <summary>
    /// ベースデータの取得
    /// </summary>
    public ActionListener GetActionListenerUserBaseData()
    {
        var param = new Dictionary<string, object>();
        
        ActionListener tempListener = new ActionListener("/user/getuserbase", param, SuccessUserinfoBaseData, FailedUserinfoBaseData, false);

        return tempListener;
    }

    /// <summary>
    /// データ取得成功時処理
    /// </summary>
    private void SuccessUserinfoBaseData(string connectionId, string result)
    {
        ContentResponse<Zenrilin.Core.ViewModel.User.UserBaseViewModel> resultingResponse = JsonUtil.DeserializeJsonData<ContentResponse<Zenrilin.Core.ViewModel.User.UserBaseViewModel>>(result);
        // UserBase is replaced before the menu refresh so UpdateParameter reads the new values.
        Singleton<SystemManager>.Instance.masterData.UserBase = resultingResponse.AppData;

        // 現在のシーンがグローバルメニューシーンだったらグローバルメニュー上のスタミナバーの表示の更新を行う
        GlobalMenuSceneController menu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        // The null check lets this handler run from any scene; only a found
        // GlobalMenuSceneController is refreshed.
        if (menu != null)
        {
            menu.UpdateParameter();
        }
    }

    /// <summary>
    /// データ取得失敗時処理
    /// </summary>
    private void FailedUserinfoBaseData(string connectionId, string result)
    {
        UnityEngine.Debug.Log("Failed " + connectionId);
    }

    /// <summary>
    /// ユーザキャラ情報取得
    /// </summary>
    public ActionListener GetActionListenerUserEquipCharacterData()
    {
		var param = new Dictionary<string, object>();
        
		ActionListener tempListener = new ActionListener("/user/getuserequipcharacter", param, SuccessUserEquipCharacterData, FailedUserEquipCharacterData);

        return tempListener;
    }

    /// <summary>
    /// 成功
    /// </summary>
    private void SuccessUserEquipCharacterData(string connectionId, string result)
    {
        ContentResponse<Zenrilin.Core.ViewModel.User.UserEquipCharacterViewModel[]> resultResponse = JsonUtil.DeserializeJsonData<ContentResponse<Zenrilin.Core.ViewModel.User.UserEquipCharacterViewModel[]>>(result);
        // masterData gets a new array sized by Count() and filled by CopyTo, so it is a separate
        // array instance from AppData. An empty list stores a zero-length array. A null AppData
        // makes Count() throw ArgumentNullException before the assignment, so the old value stays.
        Singleton<SystemManager>.Instance.masterData.UserEquipCharacter =
            new Zenrilin.Core.ViewModel.User.UserEquipCharacterViewModel[resultResponse.AppData.Count()];
        resultResponse.AppData.CopyTo(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter, 0);
    }

    /// <summary>
    /// 失敗
    /// </summary>
    private void FailedUserEquipCharacterData(string connectionId, string result)
    {
        UnityEngine.Debug.Log("Failed " + connectionId);
    }

    /// <summary>
    /// ユーザパーティ情報取得
    /// </summary>
    public ActionListener GetActionListenerUserPartyData()
    {
		var param = new Dictionary<string, object>();
        
		ActionListener tempListener = new ActionListener("/user/getuserpartybase", param, SuccessUserPartyData, FailedUserPartyData);

        return tempListener;
    }

    /// <summary>
    /// 成功
    /// </summary>
    private void SuccessUserPartyData(string connectionId, string result)
    {
        ContentResponse<Zenrilin.Core.ViewModel.User.UserPartyBaseViewModel[]> resultResponse = JsonUtil.DeserializeJsonData<ContentResponse<Zenrilin.Core.ViewModel.User.UserPartyBaseViewModel[]>>(result);
        
        // AppData is assigned directly here, so masterData holds the deserialized array itself
        // rather than a copy.
        Singleton<SystemManager>.Instance.masterData.UserPartyBase = resultResponse.AppData;
    }

    /// <summary>
    /// 失敗
    /// </summary>
    private void FailedUserPartyData(string connectionId, string result)
    {
        UnityEngine.Debug.Log("Failed " + connectionId);
    }

    /// <summary>
    /// ユーザパーティメンバー情報取得
    /// </summary>
    public ActionListener GetActionListenerUserPartyMemberData()
    {
		var param = new Dictionary<string, object>();
        
		ActionListener tempListener = new ActionListener("/user/getuserpartymember", param, SuccessUserPartyMemberData, FailedUserPartyMemberData);

        return tempListener;
    }

    /// <summary>
    /// 成功
    /// </summary>
    private void SuccessUserPartyMemberData(string connectionId, string result)
    {
        ContentResponse<Zenrilin.Core.ViewModel.User.UserPartyMemberViewModel[]> resultResponse = JsonUtil.DeserializeJsonData<ContentResponse<Zenrilin.Core.ViewModel.User.UserPartyMemberViewModel[]>>(result);
        
        // Stored directly like party data; a later response replaces the whole array.
        Singleton<SystemManager>.Instance.masterData.UserPartyMember = resultResponse.AppData;
    }

    /// <summary>
    /// 失敗
    /// </summary>
    private void FailedUserPartyMemberData(string connectionId, string result)
    {
        UnityEngine.Debug.Log("Failed " + connectionId);
    }

    /// <summary>
    /// ユーザフレンド情報取得
    /// </summary>
    public ActionListener GetActionListenerUserFriendData()
    {
        var param = new Dictionary<string, object>();
        
        ActionListener tempListener = new ActionListener("/user/getuserfriends", param, SuccessUserFriendData, FailedUserFriendData);

        return tempListener;
    }

    /// <summary>
    /// 成功
    /// </summary>
    private void SuccessUserFriendData(string connectionId, string result)
    {
        UnityEngine.Debug.Log("Success----- " + connectionId);
        ContentResponse<Zenrilin.Core.ViewModel.User.UserFriendViewModel[]> resultResponse = JsonUtil.DeserializeJsonData<ContentResponse<Zenrilin.Core.ViewModel.User.UserFriendViewModel[]>>(result);
        // Copied into a fresh array the same way as equipped characters, with the same empty and
        // null behavior.
        Singleton<SystemManager>.Instance.masterData.UserFriends = new Zenrilin.Core.ViewModel.User.UserFriendViewModel[resultResponse.AppData.Count()];
        resultResponse.AppData.CopyTo(Singleton<SystemManager>.Instance.masterData.UserFriends, 0);
        UnityEngine.Debug.Log("check " + resultResponse.AppData.Count());
    }

    /// <summary>
    /// 失敗
    /// </summary>
    private void FailedUserFriendData(string connectionId, string result)
    {
        UnityEngine.Debug.Log("Failed " + connectionId);
    }

    /// <summary>
    /// パッシブスキル情報取得
    /// </summary>
    public ActionListener GetActionListenerUserPassiveSkillData()
    {
        var param = new Dictionary<string, object>();
        
        ActionListener tempListener = new ActionListener("/user/getuserpassiveskill", param, SuccessUserPassiveSkillData, FailedUserPassiveSkillData);

        return tempListener;
    }

    /// <summary>
    /// 成功
    /// </summary>
    private void SuccessUserPassiveSkillData(string connectionId, string result)
    {
        ContentResponse<Zenrilin.Core.ViewModel.User.UserPassiveSkillViewModel[]> resultResponse = JsonUtil.DeserializeJsonData<ContentResponse<Zenrilin.Core.ViewModel.User.UserPassiveSkillViewModel[]>>(result);
        // Stored directly, sharing the deserialized array.
        Singleton<SystemManager>.Instance.masterData.UserPassiveSkill = resultResponse.AppData;
    }

    /// <summary>
    /// 失敗
    /// </summary>
    private void FailedUserPassiveSkillData(string connectionId, string result)
    {
        UnityEngine.Debug.Log("Failed " + connectionId);
    }

	/// <summary>
	/// デバイストークン変更
	/// </summary>
	public ActionListener GetActionListenerSetDeviceToken(string token, bool enable)
    {
        // Token and enable flag travel together in one request; both outcomes go to the inherited
        // SuccessData and FailedData.
        var param = new Dictionary<string, object>
        {
            {"DeviceToken", token},
            {"DeviceEnable", enable}
        };
        
        return new ActionListener("/user/setdevicetoken", param, SuccessData, FailedData);
    }

	/// <summary>
	/// デバイストークン取得
	/// </summary>
	public ActionListener GetActionListenerGetDeviceToken()
    {
        var param = new Dictionary<string, object>();
                
        return new ActionListener("/user/getdevicetoken", param, SuccessDeviceTokenData, FailedData);
    }

	/// <summary>
	/// デバイストークン取得
	/// </summary>
	private void SuccessDeviceTokenData(string connectionId, string result)
    {
        ContentResponse<UserDeviceTokenViewModel> viewModel = JsonUtil.DeserializeJsonData<ContentResponse<UserDeviceTokenViewModel>>(result);
        // Overwrites masterData.UserDeviceToken with the latest server value.
        Singleton<SystemManager>.Instance.masterData.UserDeviceToken = viewModel.AppData;
    }
	
	/// <summary>
	/// 次ログイン遷移までの時間取得
	/// </summary>
	public ActionListener GetActionListenerGetDayChangeExpireDate()
	{
		Dictionary<string, object> param = new Dictionary<string, object>();

		// DeviceNow is the local DateTime.Now, not UTC, so the value sent depends on the device
		// clock and time zone.
		param["DeviceNow"] = DateTime.Now;

		var tempListener = new ActionListener("/user/GetDayChangeExpireDate", param, SuccessGetDayChangeExpireDate, FailedData);

        return tempListener;
	}
	
	/// <summary>
	/// 次ログイン遷移までの時間取得
	/// </summary>
	private void SuccessGetDayChangeExpireDate(string connectionId, string result)
	{
		ContentResponse<DateTime> viewModel = JsonUtil.DeserializeJsonData<ContentResponse<DateTime>>(result);
		// The cast to DateTimeOffset keeps offset zero for a Utc DateTime and applies the local
		// offset for Local or Unspecified kinds. The stored expiry therefore depends on how the
		// JSON date was parsed.
		Singleton<SystemManager>.Instance.masterData.DayChangeExpireDate = (DateTimeOffset)viewModel.AppData;
	}
    
    /// <summary>
    /// キャラクター画面でキャラクターをロックしたかどうかのフラグを更新する
    /// </summary>
    public ActionListener GetActionListenerUserEquipCharacterLockStatus(long[] equipIds, bool isLocked)
    {
		Dictionary<string, object> param = new Dictionary<string, object>();

        // The whole id array is sent, so one request applies LockFlg to every listed character; an
        // empty array is sent as is.
        param["TargetEquipId"] = equipIds;
        param["LockFlg"] = isLocked;

        ActionListener tempListener = new ActionListener("/user/ChangeUserEquipCharacterLockStatus", param, SuccessGetUserEquipCharacterLockStatus, FailedGetUserEquipCharacterLockStatus);

        return tempListener;
    }

    /// <summary>
    /// 成功
    /// </summary>
    private void SuccessGetUserEquipCharacterLockStatus(string connectionId, string result)
    {
        // Only logs; this handler does not update masterData.UserEquipCharacter.
        Debug.Log("Success " + connectionId);
    }

    /// <summary>
    /// 失敗
    /// </summary>
    private void FailedGetUserEquipCharacterLockStatus(string connectionId, string result)
    {
        Debug.Log("Failed " + connectionId);
    }
}
