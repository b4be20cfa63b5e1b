/*
 * Builds a request for one event's collection data, keyed by event id. On success the deserialized
 * view model is stored in master data, replacing any earlier one. A failure is only logged.
 */
using System;
using System.Collections.Generic;
using Assets.Common.Scripts.Util;

public class EventCollectionConnection : DefaultConnection
{
    public EventCollectionConnection()
    { }

    public ActionListener GetActionListenerGetEventCollection(int eventId)
    {
        Dictionary<String, Object> param = new Dictionary<string, Object>();
        // The key name must match what the endpoint reads, here "EventId".
        param["EventId"] = eventId;
        var data = new ActionListener("/eventcollection/geteventcollection", param, SuccessEventCollection, FailedData, false);
        return data;
    }

    private void SuccessEventCollection(string connectionId, string result)
    {
        var responseData = JsonUtil.DeserializeJsonData<ContentResponse<EventCollectionViewModel>>(result);
        Singleton<SystemManager>.Instance.masterData.EventCollectionViewModel = responseData.AppData;
    }
}
