/*
 * Builds request listeners for gacha draws and panel gacha sheets. Drawing and fetching a sheet
 * each deserialize their reply and store it directly on the SystemManager singleton, not on
 * masterData. Skipping a sheet hands its reply to the general SuccessData handler. Execute has its
 * own failure logger, while the sheet calls use FailedData.
 */
using UnityEngine;
using System.Collections.Generic;

using JsonFx.Json;

using static ZenrilinCode;

using Zenrilin.Core.ViewModel.Common;
using Zenrilin.Core.ViewModel.Gacha;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;

using Assets.Common.Scripts.Util;




public class GachaConnection : DefaultConnection {

	
	
	
	public GachaConnection()
	{
		
	}
	
	/// <summary>
	/// Sends three integers: gacha, selection and number of draws. For example, gachaId 5, selectId
	/// 1 and executeNum 10 request ten draws.
	/// </summary>
	public ActionListener GetActionListenerExecute(
			int gachaId, int selectId, int executeNum)
	{
		var parameters = new Dictionary<string, object>();
		parameters["GachaId"] = gachaId;
		parameters["SelectId"] = selectId;
		parameters["ExecuteNum"] = executeNum;
	    ActionListener listener = new ActionListener(	
			"/gacha/execute", 
			parameters,
			SuccessExecute,
			FailedExecute
				);
		return listener;
	}
	
	
	private void SuccessExecute(string connectionId, string result)
	{ 
		// The raw JSON is logged before parsing, so it is visible even if deserialization fails.
		Debug.Log("result " + result);
		
		ContentResponse<GachaResultViewModel> jsonData = JsonUtil.DeserializeJsonData<ContentResponse<GachaResultViewModel>>(result);
        // Stored as SystemManager.GachaResult, not under masterData, and each execution replaces
        // the last result.
        Singleton<SystemManager>.Instance.GachaResult = jsonData.AppData;
	}
	
    private void FailedExecute(string connectionId, string result)
    {
		Debug.Log("result " + result);
	}

   


    /// <summary>
    /// Uses the same GachaId and SelectId pair as the skip call. Failures go to the shared
    /// FailedData rather than FailedExecute.
    /// </summary>
    public ActionListener GetActionGetGachaSheet(int gachaId,int selectId)
    {
        var parameters = new Dictionary<string, object>();
        parameters["GachaId"] = gachaId;
        parameters["SelectId"] = selectId;

        ActionListener listener = new ActionListener(
            "/gacha/GetGachaSheet",
            parameters,
            SuccessGetGachaSheet,
            FailedData
                );
        return listener;
    }
    
    private void SuccessGetGachaSheet(string connectionId, string result)
    {
        Debug.Log("result " + result);

        ContentResponse<PanelGachaViewModel> jsonData = JsonUtil.DeserializeJsonData<ContentResponse<PanelGachaViewModel>>(result);
        // The panel sheet replaces SystemManager.PanelGachaView each time.
        Singleton<SystemManager>.Instance.PanelGachaView = jsonData.AppData;
    }

    // パネルガチャスキップ
    public ActionListener GetActionSkipGachaSheet(int gachaId, int selectId)
    {
        // The success goes to SuccessData, so no sheet data is stored by this class after a skip.
        var parameters = new Dictionary<string, object>();
        parameters["GachaId"] = gachaId;
        parameters["SelectId"] = selectId;

        ActionListener listener = new ActionListener(
            "/gacha/SkipGachaSheet",
            parameters,
            SuccessData,
            FailedData
                );
        return listener;
    }

}
