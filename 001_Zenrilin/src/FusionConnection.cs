/*
 * Builds request listeners for combining equipment, with one for fusion and one for evolution.
 * Each takes a base equipment ID and an array of material IDs, and stores its reply on the shared
 * SystemManager's masterData. The two calls send identical parameter shapes and use the same
 * result view model. They differ only in endpoint and in the masterData field they fill. Failures
 * only log the raw response.
 */
using UnityEngine;
using System.Collections.Generic;

using JsonFx.Json;

using static ZenrilinCode;

using Zenrilin.Core.ViewModel.Common;
using Zenrilin.Core.ViewModel.Fusion;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;

using Assets.Common.Scripts.Util;




public class FusionConnection {

	
	
	
	public FusionConnection()
	{
		
	}
	
	/// <summary>
	/// For baseEquipId 10 and materials {11, 12}, the parameters are BaseEquipId = 10 and
	/// MaterialEquipIds = [11, 12]. Both IDs are long.
	/// </summary>
	public ActionListener GetActionListenerFusion(
            long baseEquipId, long[] materialEquipIds)
	{
		var parameters = new Dictionary<string, object>();
        parameters["BaseEquipId"] = baseEquipId;
        parameters["MaterialEquipIds"] = materialEquipIds;
	    ActionListener listener = new ActionListener(	
			"/fusion/executefusion", 
			parameters,
			SuccessFusion,
			FailedFusion
				);
		return listener;
	}
	
	
	private void SuccessFusion(string connectionId, string result)
	{
		SystemManager manager = SystemManager.Instance;
		
		ContentResponse<FusionResultViewModel> responseJson = JsonUtil.DeserializeJsonData<ContentResponse<FusionResultViewModel>>(result);
		
		// Each successful fusion replaces the previous FusionResult, and nothing clears it between
		// calls.
		manager.masterData.FusionResult = responseJson.AppData;
	}
	
    private void FailedFusion(string connectionId, string result)
    {
		Debug.Log("result " + result);
	}

    // <summary>
    // 進化
    // </summary>
    // <param name="baseEquipId">Base装備ID</param>
    // <param name="materialEquipIds">素材装備IDリスト</param>
    public ActionListener GetActionListenerEvolution(long baseEquipId, long[] materialEquipIds)
    {
        var parameters = new Dictionary<string, object>();
        parameters["BaseEquipId"] = baseEquipId;
        parameters["MaterialEquipIds"] = materialEquipIds;
        ActionListener listener = new ActionListener(
            "/fusion/executeevolution",
            parameters,
            SuccessEvolution,
            FailedEvolution
                );
        return listener;
    }


    private void SuccessEvolution(string connectionId, string result)
    {
        SystemManager manager = SystemManager.Instance;

        ContentResponse<FusionResultViewModel> responseJson = JsonUtil.DeserializeJsonData<ContentResponse<FusionResultViewModel>>(result);

        // Although the type matches fusion's, evolution writes to EvolutionResult, so a fusion and
        // an evolution reply do not overwrite each other.
        manager.masterData.EvolutionResult = responseJson.AppData;
    }

    private void FailedEvolution(string connectionId, string result)
    {
        // Logs the response body, unlike the friend and gift failure handlers, which log the
        // connection ID.
        Debug.Log("result " + result);
    }
}
