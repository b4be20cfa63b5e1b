/*
 * Builds two requests for sound revision master data. One selects by version and needed section,
 * the other by version, category and key id. Both share one success handler, which stores the
 * returned array in master data, and both log failures through FailedData.
 */
using System.Collections.Generic;
using Assets.Common.Scripts.Util;
using static ZenrilinCode;
using UnityEngine;

public class BundleConnection : DefaultConnection
{
    public ActionListener GetActionListenerCriwareRevisionByNeedSection(int version, SoundDlSection needSection)
    {
        var requestData = new Dictionary<string, object>();
        requestData.Add("Version", version);
        // Enum values are stored as int so the request JSON carries plain numbers.
        requestData.Add("NeedSection", (int)needSection);
        var data = new ActionListener("/bundle/getcriwarerevisionsubmasterbyneedsection", requestData, SuccessCriwareRevision, FailedData, false);
        return data;
    }

    public ActionListener GetActionListenerCriwareRevisionBySpecificKey(int version, SoundCategory category, int keyId)
    {
        var requestData = new Dictionary<string, object>();
        requestData.Add("Version", version);
        requestData.Add("Category", (int)category);
        requestData.Add("KeyId", keyId);
        var data = new ActionListener("/bundle/getcriwarerevisionsubmasterbyspecifickey", requestData, SuccessCriwareRevision, FailedData, false);
        return data;
    }

    private void SuccessCriwareRevision(string connectionId, string result)
    {
        var responseData = JsonUtil.DeserializeJsonData<ContentResponse<CriwareRevisionMasterViewModel[]>>(result);
        // Both request kinds write the same CriwareRevisionMaster field, so the later reply
        // replaces whatever the earlier one stored.
        Singleton<SystemManager>.Instance.masterData.CriwareRevisionMaster = responseData.AppData;
    }
}
