/*
 * Builds the authentication listeners for first registration and for moving an account to another
 * device. Initialize sends a fresh UUID and device details. Its success handler copies the issued
 * IDs and session values into the shared UserSetting, persists the game ID and UUID, and then
 * calls UserSetting.Initialize. The transfer flow depends on call order: get-info stores
 * masterData.Transfer, which regist reads. Execute saves the UUID into masterData.TransferUUID,
 * which commit sends. Commit's success handler overwrites the stored game ID and UUID and
 * initializes again. Every listener here passes true as its fifth constructor argument.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using JsonFx.Json;

using static ZenrilinCode;

using Zenrilin.Core.ViewModel.Common;

using Assets.Common.Scripts.Util;

public class InitialConnection : DefaultConnection
{

	public InitialConnection()
	{

	}

	/// <summary>
	/// Reads device and version details from SystemManager.Instance.UserSetting, so that object
	/// must be populated before this is called.
	/// </summary>
	public ActionListener InitializeActionListener(string userName)
	{
		//作成
		UserSetting userSettingData = SystemManager.Instance.UserSetting;
		
		Dictionary<string ,object> parameters = new Dictionary<string ,object>();
		// Each call makes a new random GUID in "D" format (32 hex digits in hyphenated groups), so
		// building the listener twice sends two different UUIDs.
		parameters.Add("UUID", Guid.NewGuid().ToString("D"));
		parameters.Add("Version", userSettingData.Version);
		parameters.Add("DeviceType", userSettingData.DeviceType);
		parameters.Add("OsVersion", userSettingData.OsVersion); 
		parameters.Add("DeviceName", userSettingData.DeviceName); 

		ActionListener listener = new ActionListener(	
		                                             "/authentication/initialize", 
		                                             parameters,
		                                             SccessLoginData,
		                                             FailedData,
													 true
		                                             );
		return listener;
	}
	
	/// <summary>
	/// ログイン処理 成功
	/// </summary>
	/// <param name="result">Result.</param>
	private void SccessLoginData(string connectionId, string result)
	{

        ContentResponse<InitialViewModel> responseJson = JsonUtil.DeserializeJsonData<ContentResponse<InitialViewModel>>(result);
		
		//SystemManager
		Singleton<SystemManager>.Instance.UserSetting.UserId  = responseJson.AppData.UserId;
        // The reply field InGameId is stored as UserSetting.GameId.
        Singleton<SystemManager>.Instance.UserSetting.GameId = responseJson.AppData.InGameId;
		Singleton<SystemManager>.Instance.UserSetting.UUID    = responseJson.AppData.UUID;
        Singleton<SystemManager>.Instance.UserSetting.SecretKey = responseJson.AppData.Secret;
        Singleton<SystemManager>.Instance.UserSetting.SessionToken = responseJson.AppData.SessionToken;
		Singleton<SystemManager>.Instance.UserSetting.Expires = responseJson.AppData.Expires;

        Debug.Log("[Initial Success]:" + Singleton<SystemManager>.Instance.UserSetting.UserId);

        // Only GameId and UUID are written to SecurePlayerPrefs. UserId, SecretKey, SessionToken
        // and Expires are kept in memory only.
        Singleton<SystemManager>.Instance.UserSetting.SecurePlayerPrefs.SetValue(SecurityLock.GameID, Singleton<SystemManager>.Instance.UserSetting.GameId);
        Singleton<SystemManager>.Instance.UserSetting.SecurePlayerPrefs.SetValue(SecurityLock.UUID, Singleton<SystemManager>.Instance.UserSetting.UUID);

		//↓最後に実行
		Singleton<SystemManager>.Instance.UserSetting.Initialize();
	}
	
	/// <summary>
	/// This is the AppData shape of the initialize reply. SccessLoginData copies six of its
	/// properties into UserSetting.
	/// </summary>
	public class InitialViewModel
	{
		public InitialViewModel() { }
		/// <summary>
		/// ユーザーID
		/// </summary>
		public int UserId { get; set; }
		
		/// <summary>
		/// ゲーム内ID
		/// </summary>
		public int InGameId { get; set; }
		
		/// <summary>
		/// UUID
		/// </summary>
		public string UUID { get; set; }
		
		/// <summary>
		/// シークレット
		/// </summary>
		public string Secret { get; set; }
		
		/// <summary>
		/// セッショントークン
		/// </summary>
		public string SessionToken { get; set; }
		
		/// <summary>
		/// セッション有効期限
		/// </summary>
		public DateTime Expires { get; set; }
		
		/// <summary>
		/// 最新バージョンへのアップグレード要否
		/// </summary>
		public bool FlgToUpgrade { get; set; }
	}


	/// <summary>
	/// 引き継ぎ情報取得
	/// </summary>
	public ActionListener TransferGetInfoActionListener()
	{
        // Identifies the account by the stored UUID and GameId.
        UserSetting userSetting = SystemManager.Instance.UserSetting;


		Dictionary<string ,object> parameters = new Dictionary<string ,object>();
        parameters.Add("UUID", userSetting.UUID);
        parameters.Add("GameId", userSetting.GameId);

		ActionListener listener = new ActionListener(	
		                                             "/authentication/gettransferinfo", 
		                                             parameters,
		                                             SccessGetTransferInfoData,
		                                             FailedData,
													 true
		                                             );
		return listener;
	}
	
	private void SccessGetTransferInfoData(string connectionId, string result)
	{
		ContentResponse<TransferViewModel> responseJson = JsonUtil.DeserializeJsonData<ContentResponse<TransferViewModel>>(result);

		// This is stored so that TransferRegistActionListener can read its TransferId.
		Singleton<SystemManager>.Instance.masterData.Transfer = responseJson.AppData;
	}
	
	/// <summary>
	/// 引き継ぎ情報登録
	/// </summary>
	/// <param name="password"></param>
	public ActionListener TransferRegistActionListener(string password)
	{
        UserSetting userSetting = SystemManager.Instance.UserSetting;
        // Requires a successful TransferGetInfoActionListener call first; otherwise
        // masterData.Transfer has not been set by this class.
        string transferId = SystemManager.Instance.masterData.Transfer.TransferId;

		Dictionary<string ,object> parameters = new Dictionary<string ,object>();
        parameters.Add("UUID", userSetting.UUID);
        parameters.Add("GameId", userSetting.GameId);
		parameters.Add("TransferId", transferId);
		parameters.Add("Password", password);
		// The device type goes under the key "Device" here and in the other transfer calls, but
		// under "DeviceType" in initialize and login.
		parameters.Add("Device", userSetting.DeviceType);
		parameters.Add("OsVersion", userSetting.OsVersion);
		
		ActionListener listener = new ActionListener(	
		                                             "/authentication/transferregist", 
		                                             parameters,
		                                             SuccessData,
		                                             FailedData,
													 true
		                                             );
		return listener;
	}
	
	/// <summary>
	/// 引き継ぎ情報実行
	/// </summary>
	public ActionListener TransferExecuteActionListener(string transferId,string password)
	{
        UserSetting userSetting = SystemManager.Instance.UserSetting;
		// Records the current device UUID before execute, because TransferCommitActionListener
		// sends masterData.TransferUUID rather than UserSetting.UUID.
		Singleton<SystemManager>.Instance.masterData.TransferUUID = userSetting.UUID;

		Dictionary<string ,object> parameters = new Dictionary<string ,object>();
		parameters.Add("UUID", Singleton<SystemManager>.Instance.masterData.TransferUUID);
		parameters.Add("TransferId", transferId);
		parameters.Add("Password", password);
		parameters.Add("Device", userSetting.DeviceType);
		parameters.Add("OsVersion", userSetting.OsVersion);
		
		ActionListener listener = new ActionListener(	
		                                             "/authentication/transferexecute", 
		                                             parameters,
		                                             SuccessData,
		                                             FailedData,
													 true
		                                             );
		return listener;
	}
	
	/// <summary>
	/// 引き継ぎ情報実行
	/// </summary>
	public ActionListener TransferCommitActionListener(string transferId,string password)
	{
        UserSetting userSetting = SystemManager.Instance.UserSetting;

		Dictionary<string ,object> parameters = new Dictionary<string ,object>();
		// Depends on TransferExecuteActionListener having set TransferUUID first. Unlike regist,
		// no GameId is sent.
		parameters.Add("UUID", Singleton<SystemManager>.Instance.masterData.TransferUUID);
		parameters.Add("TransferId", transferId);
		parameters.Add("Password", password);
		parameters.Add("Device", userSetting.DeviceType);
		parameters.Add("OsVersion", userSetting.OsVersion);
		ActionListener listener = new ActionListener(	
		                                             "/authentication/transfercommit", 
		                                             parameters,
		                                             SccessTransferCommitData,
		                                             FailedData,
													 true
		                                             );
		return listener;
	}
	
	private void SccessTransferCommitData(string connectionId, string result)
	{
		ContentResponse<TransferExecuteViewModel> responseJson = JsonUtil.DeserializeJsonData<ContentResponse<TransferExecuteViewModel>>(result);
		//SystemManager
		Singleton<SystemManager>.Instance.UserSetting.GameId  = responseJson.AppData.GameId;
		Singleton<SystemManager>.Instance.UserSetting.UUID  = responseJson.AppData.UUID;

        Singleton<SystemManager>.Instance.UserSetting.SecurePlayerPrefs.SetValue(SecurityLock.GameID, Singleton<SystemManager>.Instance.UserSetting.GameId);
        Singleton<SystemManager>.Instance.UserSetting.SecurePlayerPrefs.SetValue(SecurityLock.UUID, Singleton<SystemManager>.Instance.UserSetting.UUID);

		// Runs after both values are persisted, matching the order used after initialize.
		Singleton<SystemManager>.Instance.UserSetting.Initialize();
	}

}
