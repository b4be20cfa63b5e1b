/*
 * Keeps the scene music given to Initialize and asks the shared sound controller to switch to it
 * when Play runs.
 */
using UnityEngine;

public class SoundTestSceneMusicButton : MonoBehaviour {

    /// <summary>
    /// Holds the enum's default value until Initialize is called.
    /// </summary>
    private SoundConst.SceneMusic _sceneMusic;

    public void Initialize(SoundConst.SceneMusic sceneMusic) {
        this._sceneMusic = sceneMusic;
    }

    public void Play() {
        Singleton<SoundController>.Instance.Music.ChangeMusic(_sceneMusic, true);
    }

}
