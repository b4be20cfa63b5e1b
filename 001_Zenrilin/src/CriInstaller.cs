using System.Collections;
using System.IO;
using Assets.Common.Scripts.Util;
using UnityEngine;

/// <summary>
/// Fetches one sound file of a revision list from the sound server into the sound folder.
/// </summary>
public class CriInstaller
{
    public CriInstaller()
    {
    }

    /// <summary>
    /// The file to fetch; its Name is the file name on the server.
    /// </summary>
    public CriwareRevisionMasterViewModel Target { get; set; }

    /// <summary>
    /// Null after a successful Install, else the error of the last try.
    /// </summary>
    public string Error { get; private set; }

    /// <summary>
    /// Fetches remoteUrl/Name of the given sound revision and stores it in localFolder under the
    /// hash of its name, the name DownloadController and SoundController look for.
    /// </summary>
    public IEnumerator Install(string remoteUrl, int version, string localFolder)
    {
        var www = new WWW(string.Format("{0}/{1}", remoteUrl, Target.Name).WithImageRevision(version.ToString()));
        yield return www;

        Error = www.error;
        if (Error == null)
        {
            File.WriteAllBytes(Path.Combine(localFolder, StringUtil.HashCode(Target.Name)), www.bytes);
        }
    }
}
