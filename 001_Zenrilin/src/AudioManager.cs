using UnityEngine;

/// <summary>
/// The sound hook of the UI widgets (UIWidgetAction.clip). The game plays its sounds through
/// SoundController and its cue enums instead; AUDIO_SFX names no sound but NONE, which the
/// widgets never hand on, so a clip that arrives here has no cue to play and is only logged.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
	public void PlaySFX(AUDIO_SFX clip, bool oneShot)
	{
		Debug.Log("PlaySFX " + clip + " (no cue)");
	}
}
