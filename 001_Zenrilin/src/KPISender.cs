/*
 * Posts analytics events to a KPI endpoint through the FWObject's ConnectionController. Each
 * failed post increments a per-kind counter in failDict, and the whole dictionary is rewritten as
 * one JSON line in a file under persistentDataPath. Initialize must run before any send, because
 * it sets the connector, the endpoint and the dictionary. It also reads any leftover file, reports
 * its counts in one sendfail post and then deletes the file.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class KPISender : MonoBehaviour
{
    /// <summary>
    /// Both paths are suffixes that get appended to Application.persistentDataPath.
    /// </summary>
    private const string KPI_FOLDERPATH = "/kpi";
    private const string KPI_FILEPATH = KPI_FOLDERPATH + "/kpiResult.txt";

    private const string KPI_INSTALLATION = "installation";
    private const string KPI_CONTINUATION = "continuation";
    private const string KPI_FRIENDNUM = "friendnum";
    private const string KPI_TUTORIAL = "tutorial";
    private const string KPI_INVITATION_SENT = "invitation_sent";
    private const string KPI_INVITATION_ACCEPT = "invitation_accept";

	private ConnectionController connector;
    private string kpiDomain;

    /// <summary>
    /// Failure counts keyed by KPI kind, stored as decimal strings such as "3".
    /// </summary>
    private Dictionary<string, string> failDict;

    public void Initialize( string user_id )
    {
		connector = GameObject.Find("FWObject").GetComponent<ConnectionController>();
        // The endpoint is the settings domain followed by the kpi_address server setting.
        sydazaProjectSettings settings = (sydazaProjectSettings)ScriptableObject.CreateInstance(typeof(sydazaProjectSettings));
        kpiDomain = settings.GetDomain() + settings.serverSettings[ "kpi_address" ];
        
        // プレイヤーのちょっといいファイルを保存するフォルダを探して、なければ作る
        string kpiFolderPath = Application.persistentDataPath + KPI_FOLDERPATH;
	    // Makes sure the folder exists before Failure writes the file into it.
	    if (!File.Exists (kpiFolderPath)) {
            Directory.CreateDirectory (kpiFolderPath);
	    }

        // 前回失敗していたら送信
        string kpiFilePath = Application.persistentDataPath + KPI_FILEPATH;
        // A new dictionary is created on each Initialize, so only the counts saved in the file
        // carry over.
        failDict = new Dictionary<string, string>();
        if (File.Exists(kpiFilePath))
        {
            string failDictJson = string.Empty;
            using (var reader = File.OpenText(kpiFilePath) )
            {
                // Only the first line is read, which is the single line that Failure writes.
                failDictJson = reader.ReadLine();
            }
            
            var failure = MiniJSON.Json.Deserialize(failDictJson) as Dictionary<string, object>;
            foreach (string key in failure.Keys) {
                object count = failure[key];
                // Counts are turned into strings so that Failure can int.Parse them later.
                failDict[key] = string.Empty + count;
            }
            
            if (0 < failDict.Keys.Count)
            {
                // The loaded counts stay in failDict, so if this resend fails, Failure writes them
                // back to the file along with the resend's own failure.
                privateKPI_SendFailedKPIs(user_id, failDict);
            }
            // The file is deleted right after posting, before any result arrives; a failed resend
            // recreates it through Failure.
            File.Delete(kpiFilePath);
        }
    }
	   
    public void KPI_SendInsallation(string user_id)
    {
        var sendParameters = new Dictionary<string, object>();
        sendParameters["type"] = KPI_INSTALLATION;
        sendParameters["user_id"] = user_id;

		// The returned connection id is not used, and a successful post ends in resultAction,
		// which does nothing.
		var connectionId = connector.Post( kpiDomain, sendParameters, resultAction, KPI_SendInsallation_failure);
    }
    private void resultAction(string connectionId, string result)
    {
    }
    /// <summary>
    /// ConnectionController calls this when the installation post fails, and it records the failure
    /// under the installation key.
    /// </summary>
    private void KPI_SendInsallation_failure(string connectionId, string reason)
    {
        Failure(KPI_INSTALLATION);
    }

    public void KPI_SendContinuation(string user_id)
    {
        var sendParameters = new Dictionary<string, object>();
        sendParameters["type"] = KPI_CONTINUATION;
        sendParameters["user_id"] = user_id;
        var connectionId = connector.Post( kpiDomain, sendParameters, resultAction, KPI_SendContinuation_failure);
    }
    private void KPI_SendContinuation_failure(string connectionId, string reason)
    {
        Failure(KPI_CONTINUATION);
    }
    
    /// <summary>
    /// Posts the type friend_num, while its failures are counted under the friendnum key.
    /// </summary>
    public void KPI_SendFriendNum(string user_id, int friend_num)
    {
        var sendParameters = new Dictionary<string, object>();
        sendParameters["type"] = "friend_num";
        sendParameters["user_id"] = user_id;
        sendParameters["friend_num"] = friend_num;
        var connectionId = connector.Post( kpiDomain, sendParameters, resultAction, KPI_SendFriendNum_failure);
    }
    private void KPI_SendFriendNum_failure(string connectionId, string reason)
    {
        Failure(KPI_FRIENDNUM);
    }
    
    /// <summary>
    /// Failures of this post are counted under the tutorial key.
    /// </summary>
    public void KPI_SendTutorialProgress(string user_id, int step_no)
    {
        var sendParameters = new Dictionary<string, object>();
        sendParameters["type"] = "tutorial_progress";
        sendParameters["user_id"] = user_id;
        sendParameters["step_no"] = step_no;
        var connectionId = connector.Post( kpiDomain, sendParameters, resultAction, KPI_SendTutorialProgress_failure);
    }
    private void KPI_SendTutorialProgress_failure(string connectionId, string reason)
    {
        Failure(KPI_TUTORIAL);
    }
    
    public void KPI_SendInvitation_sent(string user_id, int invite_num)
    {
        var sendParameters = new Dictionary<string, object>();
        sendParameters["type"] = KPI_INVITATION_SENT;
        sendParameters["user_id"] = user_id;
        sendParameters["invite_num"] = invite_num;
        var connectionId = connector.Post( kpiDomain, sendParameters, resultAction, KPI_SendInvitation_sent_failure);
    }
    private void KPI_SendInvitation_sent_failure(string connectionId, string reason)
    {
        Failure(KPI_INVITATION_SENT);
    }
    
    
    public void KPI_SendInvitation_accept(string user_id, int accepted_num)
    {
        var sendParameters = new Dictionary<string, object>();
        sendParameters["type"] = KPI_INVITATION_ACCEPT;
        sendParameters["user_id"] = user_id;
        sendParameters["accepted_num"] = accepted_num;
        var connectionId = connector.Post( kpiDomain, sendParameters, resultAction, KPI_SendInvitation_accept_failure);
    }
    private void KPI_SendInvitation_accept_failure(string connectionId, string reason)
    {
        Failure(KPI_INVITATION_ACCEPT);
    }
    
    /// <summary>
    /// Sends one post whose body holds user_id, type sendfail and a failures list of
    /// {failed_kpi_name, count} entries. For example, {"tutorial":"2"} becomes a single entry whose
    /// count is still the string "2".
    /// </summary>
    public void privateKPI_SendFailedKPIs(string user_id, Dictionary<string,string> failDict)
    {
        var body = new Dictionary<string,object>();
        body["user_id"] = user_id;

        var failures = new List<Dictionary<string,object>> ();
        foreach (string key in failDict.Keys) {
            var failure = new Dictionary<string,object>();
            failure["failed_kpi_name"] = key;
            failure["count"] = failDict[key];
            failures.Add(failure);
        }
        body["failures"] = failures;
        
        body["type"] = "sendfail";
        var connectionId = connector.Post( kpiDomain, body, resultAction, KPI_SendFailedKPIs_failure);
    }
    private void KPI_SendFailedKPIs_failure(string connectionId, string reason)
    {
        Failure(KPI_TUTORIAL);
    }
    
    /// <summary>
    /// Increments the count for the kind, starting at 1 when it is absent, so a stored "2" becomes
    /// "3". It then overwrites the file with the whole dictionary as one JSON line, so the file
    /// holds every count recorded so far. A non-numeric stored count makes int.Parse throw.
    /// </summary>
    public void Failure(string kind)
    {
        Debug.Log("L:KPI send failure!! "+ kind);
        
        int failed_count = 0;
        if (failDict.ContainsKey(kind)) {
            var failed = failDict[kind];
            failed_count = int.Parse(failed) + 1;
        } else {
            failed_count = 1;
        }
        
        failDict[kind] = string.Empty + failed_count;
        string failDictJson = MiniJSON.Json.Serialize (failDict);
        string kpiFilePath = Application.persistentDataPath + KPI_FILEPATH;
        using (var writer = File.CreateText(kpiFilePath) ) {
            writer.WriteLine(failDictJson);
        }
    }
}
