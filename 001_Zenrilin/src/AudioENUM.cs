/// <summary>
/// Background music and sound effect identifiers; each enum currently holds only NONE.
/// </summary>
public enum AUDIO_BGM
{
    NONE,
}

public enum AUDIO_SFX
{
    NONE,
}
