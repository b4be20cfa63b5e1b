using System.IO;
using UnityEngine;

/// <summary>
/// Keeps text files on the device, one folder per domain under Application.persistentDataPath.
/// </summary>
public static class FilePersistentManager
{
    /// <summary>
    /// Writes data as the file named identifier in the domain's folder, replacing what was there.
    /// False when the file cannot be written.
    /// </summary>
    public static bool SaveStringToFileInDomain(string identifier, string data, string domain)
    {
        try
        {
            var folder = Path.Combine(Application.persistentDataPath, domain);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, identifier), data);
            return true;
        }
        catch (IOException e)
        {
            Debug.LogError("SaveStringToFileInDomain: " + e.Message);
            return false;
        }
    }

    /// <summary>
    /// The text of the file, or an empty string when it does not exist.
    /// </summary>
    public static string LoadStringDataWithDomain(string identifier, string domain)
    {
        var path = Path.Combine(Path.Combine(Application.persistentDataPath, domain), identifier);
        if (!File.Exists(path))
        {
            return string.Empty;
        }
        return File.ReadAllText(path);
    }
}
