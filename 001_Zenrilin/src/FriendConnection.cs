/*
 * Builds request listeners for the friend features: listing friends and pending requests,
 * searching by game ID, changing favourite and request status, deleting friends, marking the list
 * as checked, and reading badge info. Each public method pairs an endpoint path and a parameter
 * dictionary with a success and a failure callback in a new ActionListener, and returns it. The
 * methods do not send anything themselves. The success handlers that read data deserialize the
 * reply as a ContentResponse and overwrite one field of the shared
 * Singleton<SystemManager>.Instance.masterData with its AppData. Every failure goes to
 * FailedDefault.
 */
using UnityEngine;
using System.Collections.Generic;

using JsonFx.Json;

using static ZenrilinCode;

using Zenrilin.Core.ViewModel.Common;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;

using Assets.Common.Scripts.Util;

public class FriendConnection
{

	/// <summary>
	/// Sends an empty parameter dictionary, so the server identifies the user without any argument
	/// from this method. On success the whole friend array replaces masterData.UserFriends.
	/// </summary>
	public ActionListener GetActionListenerGetUserFriends()
	{
	    ActionListener listener = new ActionListener(	
		                                             "/user/getuserfriends", 
		                                             new Dictionary<string ,object>(),
		                                             SuccessGetUserFriends,
		                                             FailedDefault
		                                             );
		return listener;
	}
	
	private void SuccessGetUserFriends(string connectionId, string result)
	{
		// The reply holds an array, so the type argument is UserFriendViewModel[], and the
		// previous list is replaced rather than merged.
		ContentResponse<UserFriendViewModel[]> jsonData = JsonUtil.DeserializeJsonData<ContentResponse<UserFriendViewModel[]>>(result);
		// Joining an array to a string uses the array's ToString, so this logs the array's type
		// name, not its contents.
		Debug.Log("response = " + jsonData.AppData);
		Singleton<SystemManager>.Instance.masterData.UserFriends = jsonData.AppData;
	}
	
	
	/// <summary>
	/// Asks for pending friend requests, which use the same element type as friends but are stored
	/// separately in masterData.UserFriendRequests.
	/// </summary>
	public ActionListener GetActionListenerGetFriendRequests()
	{
	    ActionListener listener = new ActionListener(	
		                                             "/user/getfriendrequests", 
		                                             new Dictionary<string ,object>(),
		                                             SuccessGetFriendRequests,
		                                             FailedDefault
		                                             );
		return listener;
	}
	
	private void SuccessGetFriendRequests(string connectionId, string result)
	{
		ContentResponse<UserFriendViewModel[]> jsonData = JsonUtil.DeserializeJsonData<ContentResponse<UserFriendViewModel[]>>(result);
		Singleton<SystemManager>.Instance.masterData.UserFriendRequests = jsonData.AppData;
	}
	
	
	/// <summary>
	/// Sends one ID under the key "TargetGameId". The success callback ignores the reply, so
	/// masterData is not changed here.
	/// </summary>
	public ActionListener GetActionListenerChangeFavoriteStatus(int targetGameId)
	{
		Dictionary<string ,object> parameters = new Dictionary<string ,object>();
		parameters["TargetGameId"] = targetGameId;
	    ActionListener listener = new ActionListener(	
		                                             "/user/changefavoritestatus", 
		                                             parameters,
		                                             (connectionId, result) => {
		
			
		}, 
		                                             FailedDefault
		                                             );
		return listener;
	}
	
	
	/// <summary>
	/// Uses the same single-ID key as the favourite call, but its reply is one UserFriendViewModel
	/// rather than an array.
	/// </summary>
	public ActionListener GetActionListenerSearchFriend(int targetGameId)
	{
		Dictionary<string ,object> parameters = new Dictionary<string ,object>();
		parameters["TargetGameId"] = targetGameId;
	    ActionListener listener = new ActionListener(	
		                                             "/user/searchfriend", 
		                                             parameters,
		                                             SuccessSearchFriend,
		                                             FailedDefault
		                                             );
		return listener;
	}
	
	private void SuccessSearchFriend(string connectionId, string result)
	{
		ContentResponse<UserFriendViewModel> jsonData = JsonUtil.DeserializeJsonData<ContentResponse<UserFriendViewModel>>(result);
		// Overwrites masterData.SearchFriend with the latest result, so only one search result is
		// kept at a time.
		Singleton<SystemManager>.Instance.masterData.SearchFriend = jsonData.AppData;
	}
	
	
	/// <summary>
	/// Acts on several requests at once. The enum is cast to int before sending, so ids {3, 7} with
	/// RequestStatus.Approval send TargetGameIds = [3, 7] and AfterStatus = 1.
	/// </summary>
	public ActionListener GetActionListenerChangeFriendRequestStatus(int[] targetGameIds, RequestStatus status)
	{
		Dictionary<string ,object> parameters = new Dictionary<string ,object>();
		parameters["TargetGameIds"] = targetGameIds;
		parameters["AfterStatus"] = (int)status;
	    ActionListener listener = new ActionListener(	
		                                             "/user/changefriendrequeststatus", 
		                                             parameters,
		(connectionId, result) => {

		}, 
		                                             FailedDefault
		                                             );
		return listener;
	}
	
	/// <summary>
	/// Sends one ID under "TargetGameId". The reply is ignored, so the cached
	/// masterData.UserFriends still holds the deleted friend until the friend list is fetched
	/// again.
	/// </summary>
	public ActionListener GetActionListenerDeleteFriend(int targetGameId)
	{
		Dictionary<string ,object> parameters = new Dictionary<string ,object>();
		parameters["TargetGameId"] = targetGameId;
	    ActionListener listener = new ActionListener(	
		                                             "/user/deletefriend", 
		                                             parameters,
		                                             (connectionId, result) => {
		
			
		}, 
		                                             FailedDefault
		                                             );
		return listener;
	}	
	
	/// <summary>
	/// Takes an array under "TargetGameIds", the same batch key used for request status changes.
	/// </summary>
	public ActionListener GetActionListenerSetFriendListChecked(int[] targetGameIds)
	{
		Dictionary<string ,object> parameters = new Dictionary<string ,object>();
		parameters["TargetGameIds"] = targetGameIds;
	    ActionListener listener = new ActionListener(	
		                                             "/user/setfriendlistchecked", 
		                                             parameters,
		                                             (connectionId, result) => {
		
			
		}, 
		                                             FailedDefault
		                                             );
		return listener;
	}
	
	
	public ActionListener GetActionListenerGetFriendBadgeInfo()
	{
	    ActionListener listener = new ActionListener(	
		                                             "/user/getfriendbadgeInfo", 
		                                             new Dictionary<string ,object>(),
		                                             SuccessGetFriendBadgeInfo,
		                                             FailedDefault
		                                             );
		return listener;
	}
	
	/// <summary>
	/// The badge reply is a single object, and it replaces masterData.UserFriendBadge.
	/// </summary>
	private void SuccessGetFriendBadgeInfo(string connectionId, string result)
	{
		ContentResponse<UserFriendBadgeViewModel> jsonData = JsonUtil.DeserializeJsonData<ContentResponse<UserFriendBadgeViewModel>>(result);
		Singleton<SystemManager>.Instance.masterData.UserFriendBadge = jsonData.AppData;
	}
	
    /// <summary>
    /// Logs only the connection ID and drops the response body, so a failure leaves every
    /// masterData field as it was.
    /// </summary>
    private void FailedDefault(string connectionId, string result)
    {
		Debug.Log("Failed " + connectionId);
	}

	/// <summary>
	/// These numbers are what the server receives as AfterStatus, so changing a value changes the
	/// request sent.
	/// </summary>
	public enum RequestStatus
	{
		Request = 0,
		Approval = 1,
		Refusal = 2,		
	}

}
