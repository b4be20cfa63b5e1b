/*
 * Builds the request for the banner list. On success it copies the returned banners into a new
 * array held in SystemManager's master data. A failure is only logged through FailedData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Common.Scripts.Util;
using Zenrilin.Core.ViewModel.Banner;
using UnityEngine;

public class BannerConnection : DefaultConnection
{
    public BannerConnection()
    {
        
    }

    public ActionListener GetActionListenerGetBanner()
    {
        // The request carries an empty parameter dictionary.
        var data = new ActionListener("/banner/getbanner", new Dictionary<string, object>(),SuccessGetBannenrs,FailedData,false);
        return data;
    }

    private void SuccessGetBannenrs(string connectionId,string result)
    {
        var responseData = JsonUtil.DeserializeJsonData<ContentResponse<BannerViewModel[]>>(result);
        // Count() throws if AppData is null, so a reply must still hold an array; zero banners
        // gives an empty array.
        Singleton<SystemManager>.Instance.masterData.Banners = new BannerViewModel[responseData.AppData.Count()];
        responseData.AppData.CopyTo(Singleton<SystemManager>.Instance.masterData.Banners,0);
    }

}
