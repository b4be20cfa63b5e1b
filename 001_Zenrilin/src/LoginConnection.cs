/*
 * Builds the login listener used at application start. It sends the stored identity and device
 * details. On success it writes the returned secret, user ID and session token into the shared
 * UserSetting and calls Initialize with the user ID. A failed login only logs the response body.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using JsonFx.Json;

using static ZenrilinCode;

using Zenrilin.Core.ViewModel.Common;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Master;

using Assets.Common.Scripts.Util;

public class LoginConnection : DefaultConnection
{
    public LoginConnection()
	{
	}

    /// <summary>
    /// Reads every parameter from the UserSetting argument, but the success handler writes to the
    /// singleton's UserSetting, whether or not they are the same object.
    /// </summary>
    public ActionListener ApplicationStartLogin(UserSetting userSetting)
	{
        Dictionary<string ,object> parameters = new Dictionary<string ,object>();
        parameters.Add("UUID", userSetting.UUID);
        parameters.Add("Version", userSetting.Version);
        parameters.Add("DeviceType", userSetting.DeviceType);
        parameters.Add("OsVersion", userSetting.OsVersion); 
        parameters.Add("GameId", userSetting.GameId); 
        parameters.Add("DeviceName", userSetting.DeviceName); 
		ActionListener listener = new ActionListener(
		                                             "/authentication/loginuser",
                                                     parameters,
		                                             SccessLoginData,
		                                             FailedLoginData,
													 true
		                                             );
		return listener;
	}

	private void SccessLoginData(string connectionId, string result)
	{
        Debug.Log("Login:" + connectionId);
		// Unlike the initialize handler, this one persists nothing to SecurePlayerPrefs.
		ContentResponse<UserLoginViewModel> responseJson = JsonUtil.DeserializeJsonData<ContentResponse<UserLoginViewModel>>(result);
		Singleton<SystemManager>.Instance.UserSetting.SecretKey = responseJson.AppData.Secret;
		Singleton<SystemManager>.Instance.UserSetting.UserId = responseJson.AppData.UserId;
        Singleton<SystemManager>.Instance.UserSetting.SessionToken = responseJson.AppData.SessionToken;
		// Calls the Initialize overload that takes the user ID, after SecretKey, UserId and
		// SessionToken have been assigned.
		Singleton<SystemManager>.Instance.UserSetting.Initialize(responseJson.AppData.UserId);
        
	}

    /// <summary>
    /// Only logs the response, so a failed login leaves UserSetting unchanged.
    /// </summary>
    private void FailedLoginData(string connectionId, string result)
    {
		Debug.Log("result " + result);
	}

}
