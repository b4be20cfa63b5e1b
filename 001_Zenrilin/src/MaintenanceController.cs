/*
 * Loads into static fields the server status codes that mark maintenance, version-up, unauthorized
 * and unknown responses, and routes each one to a handler the game supplies. ConnectionController
 * compares every response status with these codes and calls the matching Run method on the
 * instance found on FWObject. Awake must run before any comparison can match, and Initialize must
 * supply the handlers before a Run method is called. AppVersionVerify asks the server for the
 * supported versions and compares them with this build's version.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaintenanceController : MonoBehaviour
{
	/// <summary>
	/// Static so ConnectionController can compare against them without holding a reference; they
	/// stay null until Awake sets them from the server settings.
	/// </summary>
	public static string CODE_MAINTENANCE;
	public static string CODE_VERSIONUP;
	public static string CODE_UNAUTHORIZED;
	public static string CODE_UNKNOWN;

	private string VERSION;

	/// <summary>
	/// Set only by Initialize; a Run method called before that throws NullReferenceException.
	/// </summary>
	private Action<string> ExecuteMaintenance;
	private Action<string> ExecuteVersionup;
	private Action<string> ExecuteUnauthorized;
	private Action<string> ExecuteUnknown;

	public MaintenanceController ()
	{
	}

	public void Awake ()
	{
		sydazaProjectSettings projectSettings = (sydazaProjectSettings)ScriptableObject.CreateInstance ("sydazaProjectSettings");
		VERSION = (string)projectSettings.keysAndValues ["app_version"];
		Debug.Log ("version " + VERSION);

		CODE_MAINTENANCE = (string)projectSettings.serverSettings ["http_status_maintenance"];
		Debug.Log ("CODE_MAINTENANCE " + CODE_MAINTENANCE);

		CODE_VERSIONUP = (string)projectSettings.serverSettings ["http_status_versionup"];
		Debug.Log ("CODE_VERSIONUP " + CODE_VERSIONUP);

		CODE_UNAUTHORIZED = (string)projectSettings.serverSettings ["http_status_unauthorized"];
		Debug.Log ("CODE_UNAUTHORIZED " + CODE_UNAUTHORIZED);

		CODE_UNKNOWN = (string)projectSettings.serverSettings ["http_status_unknown"];
		Debug.Log ("CODE_UNKNOWN " + CODE_UNKNOWN);
	}

	public void Initialize (
		Action<string> maintenance,
		Action<string> versionup,
		Action<string> unauthorized,
		Action<string> unknown)
	{
		this.ExecuteMaintenance = maintenance;
		this.ExecuteVersionup = versionup;
		this.ExecuteUnauthorized = unauthorized;
		this.ExecuteUnknown = unknown;
	}

	public void RunMaintenance (string message)
	{
		this.ExecuteMaintenance (message);
	}

	public void RunVersionup (string message)
	{
		this.ExecuteVersionup (message);
	}

	public void RunUnauthorized (string message)
	{
		this.ExecuteUnauthorized (message);
	}

	public void RunUnknown (string message)
	{
		this.ExecuteUnknown (message);
	}

	/// <summary>
	/// Requests the maintenance address through ConnectionController.GetToJSON with an empty
	/// parameter dictionary; the error callback only logs.
	/// </summary>
	public void AppVersionVerify (Action<List<string>,string,string> noNeedToUpdate, Action<List<string>,string,string> shouldUpdate)
	{
		sydazaProjectSettings projectSettings = (sydazaProjectSettings)ScriptableObject.CreateInstance ("sydazaProjectSettings");

        UnityEngine.GameObject FWObject = UnityEngine.GameObject.Find("FWObject");
        ConnectionController script = FWObject.GetComponent<ConnectionController>();

        
            script.GetToJSON(
            projectSettings.GetDomain() + (string)projectSettings.serverSettings["maintenance_address"],
            new Dictionary<string,object>(),
            (string connectionId,Dictionary<string,object> data) => {

            // The response must hold a versions array of strings, plus iOSAppInfo and
            // AndroidAppInfo objects that each have an AppId; a missing key or a different shape
            // throws inside the callback.
            List<object> versions = (List<object>)data["versions"];
            List<string> versionList = new List<string>();
            foreach (var version in versions) {
                versionList.Add ((string)version);
            }


            Dictionary<string,object> iOSAppInfo = (Dictionary<string,object>)data ["iOSAppInfo"];
            string iOSAppId = (string)iOSAppInfo ["AppId"];

            Dictionary<string,object> androidAppInfo = (Dictionary<string,object>)data ["AndroidAppInfo"];
            string androidAppId = (string)androidAppInfo ["AppId"];

            // This is an exact string match. With VERSION "1.2.0" and versions ["1.1.0","1.2.0"],
            // noNeedToUpdate receives the list and both app ids; a VERSION of "1.2" would not
            // match, so shouldUpdate would run.
            if (versionList.Contains (VERSION)) {
                noNeedToUpdate (versionList, iOSAppId, androidAppId);
            } else {
                shouldUpdate (versionList, iOSAppId, androidAppId);
            }
            return;
        },
            (string connectionId,string error) => {
            Debug.Log ("AppVersionVerify error " + error + " there is nothing to do.");
            return;
        }
        );
        
    }
}
