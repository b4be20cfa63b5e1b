/// <summary>
/// A sound file shipped inside the app, copied out at start and never deleted as stale.
/// </summary>
public class SoundDefaultModel
{
    public SoundDefaultModel()
    {
    }

    /// <summary>
    /// Name of the file, as in the revision lists.
    /// </summary>
    public string FileName { get; set; }

    /// <summary>
    /// Where the copy goes, under the temporary cache folder.
    /// </summary>
    public string SoundDataPath { get; set; }

    /// <summary>
    /// Where the file sits among the app's assets.
    /// </summary>
    public string SoundObbPath { get; set; }
}
