/*
 * Keeps the scene voice given to Initialize; Play first sets that voice on the shared voice player
 * and then plays it.
 */
using UnityEngine;

public class SoundTestSceneVoiceButton : MonoBehaviour {

    private SoundConst.SceneVoice VoiceType;

    public void Initialize(SoundConst.SceneVoice sceneMusic) {
        this.VoiceType = sceneMusic;
    }

    public void Play() {
        // The voice is set before the play call, which is made with the same value.
        Singleton<SoundController>.Instance.Voice.SetSceneVoice(VoiceType, false);
        Singleton<SoundController>.Instance.Voice.PlaySceneVoice(VoiceType);
    }

}
