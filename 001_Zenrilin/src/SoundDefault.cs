using System.Collections.Generic;

/// <summary>
/// The sound files shipped inside the app.
/// </summary>
public class SoundDefault
{
    /// <summary>
    /// No sound file ships with this build, so the list is empty: nothing is copied at start and
    /// every sound file comes from the sound server.
    /// </summary>
    public List<SoundDefaultModel> GetSoundDefaultModel()
    {
        return new List<SoundDefaultModel>();
    }
}
