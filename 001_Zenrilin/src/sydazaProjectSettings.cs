using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The project's settings, created by type name wherever they are read. Every address points at
/// one server on this machine, http://127.0.0.1:ServerPort, which keeps its parts apart by path:
///   /api          the game API (AES bodies), GetDomain; "maintenance_address" and "kpi_address"
///                 are paths under it
///   /auth         the sign-in calls (Base64 bodies), GetDomainAuthentication
///   /web          the pages shown in the web view, GetWebViewDomain
///   /assetbundle  the asset bundle list and the bundles, GetAssetBundleListDomain and
///                 GetAssetBundleFileDomain: /assetbundle/Android/&lt;name&gt;?revision=&lt;list version&gt;
///   /sound        the sound files, GetSoundBundleDomain: /sound/&lt;file name&gt;?revision=&lt;sound
///                 revision&gt;
/// The keys and passwords here are local placeholders, not values of any real service.
/// </summary>
public class sydazaProjectSettings : ScriptableObject
{
    /// <summary>
    /// The start program and the tests set this to the port their server listens on; every
    /// address is built from it when asked for.
    /// </summary>
    public static int ServerPort = 8080;

    private const string ServerHost = "127.0.0.1";

    private const string ApplicationVersion = "1.0.0";

    public Dictionary<string, object> keysAndValues = new Dictionary<string, object>
    {
        { "app_version", ApplicationVersion },
    };

    /// <summary>
    /// The http_status_* codes are compared as text with the status of each response, so a
    /// response with one of them runs the matching MaintenanceController handler.
    /// </summary>
    public Dictionary<string, object> serverSettings = new Dictionary<string, object>
    {
        // Read by ConnectionController, which keeps them but sends nothing encrypted with them.
        { "aesKey", new int[16] },
        { "aesIV", new int[16] },
        { "http_status_maintenance", "503" },
        { "http_status_versionup", "426" },
        { "http_status_unauthorized", "401" },
        { "http_status_unknown", "500" },
        { "maintenance_address", "/maintenance" },
        { "kpi_address", "/kpi" },
    };

    private static string ServerAddress
    {
        get { return "http://" + ServerHost + ":" + ServerPort; }
    }

    public string GetDomain()
    {
        return ServerAddress + "/api";
    }

    public string GetDomainAuthentication()
    {
        return ServerAddress + "/auth";
    }

    /// <summary>
    /// First field of the Authorization header; the server compares it with this value.
    /// </summary>
    public string GetAuthorizationKey()
    {
        return "zenrilin-local-key";
    }

    public string GetApplicationVersion()
    {
        return ApplicationVersion;
    }

    public string GetWebViewDomain()
    {
        return ServerAddress + "/web";
    }

    public string GetSoundBundleDomain()
    {
        return ServerAddress + "/sound";
    }

    /// <summary>
    /// Decryption key of the CRI sound files, as the decimal text of a 64-bit number.
    /// </summary>
    public string GetSoundAuthKey()
    {
        return "0";
    }

    /// <summary>
    /// Password of the sound revision lists kept on the device.
    /// </summary>
    public string GetDownloadSoundRevisionEnc()
    {
        return "zenrilin-local-revision";
    }

    /// <summary>
    /// Name of the revision list of the installed sound files, or with isTemp of the list kept
    /// while a download is under way.
    /// </summary>
    public string GetDownloadSoundRevisionFile(bool isTemp)
    {
        return isTemp ? "SoundRevisionTemp" : "SoundRevision";
    }

    public string GetAssetBundleFileDomain()
    {
        return ServerAddress + "/assetbundle";
    }

    public string GetAssetBundleListDomain()
    {
        return ServerAddress + "/assetbundle";
    }

    public bool IsShowLogger()
    {
        return true;
    }

    public bool IsSaveLogger()
    {
        return false;
    }
}
