/*
 * On entering the splash scene, runs the base setup and then initialises the music, effect and
 * voice players of the shared sound controller.
 */
using UnityEngine;

public class SplashSceneController : SceneController
{
    public override void EnableScene()
    {
        base.EnableScene();

        // サウンドコントローラーの初期化
        SoundController soundController = Singleton<SoundController>.Instance;
        soundController.Music.Initialize();
        soundController.Effect.Initialize();
        soundController.Voice.Initialize();
    }
}
