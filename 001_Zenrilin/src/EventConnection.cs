/*
 * Builds a request for one event's index data by event id. On success the deserialized view model
 * is stored in master data. A failure is only logged.
 */
using System;
using System.Collections.Generic;
using Assets.Common.Scripts.Util;

public class EventConnection : DefaultConnection
{
    public EventConnection()
    { }

    public ActionListener GetActionListenerGetEvent(int eventId)
    {
        Dictionary<String, Object> param = new Dictionary<string, Object>();
        param["EventId"] = eventId;
        var data = new ActionListener("/event/getevent", param, SuccessEvent, FailedData, false);
        return data;
    }

    private void SuccessEvent(string connectionId, string result)
    {
        // A later call for another event overwrites the same master data field.
        var responseData = JsonUtil.DeserializeJsonData<ContentResponse<EventIndexViewModel>>(result);
        Singleton<SystemManager>.Instance.masterData.EventIndexViewModel = responseData.AppData;
    }
}
