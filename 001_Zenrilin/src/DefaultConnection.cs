/*
 * Shared logging callbacks in the (connectionId, result) form; subclasses pass FailedData as their
 * failure handler.
 */
using Assets.Common.Scripts.Util;
using UnityEngine;

public class DefaultConnection {
    protected void SuccessData(string connectionId,string result)
    {
        Debug.Log("Success:"+connectionId+", result:"+result);
    }

    protected void FailedData(string connectionId,string result)
    {
        Debug.LogError("Failed:"+connectionId+", result:"+result);
    }
}
