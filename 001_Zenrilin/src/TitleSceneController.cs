/*
 * On entering the title scene, initialises each sound channel and selects the title music, the
 * title voice and the system effects. It then builds new master data from the system manager's
 * JSON reader, replacing the previous instance; the login chain started from the title panel fills
 * it later.
 */
using UnityEngine;

public class TitleSceneController : SceneController
{
    public override void EnableScene()
    {
        base.EnableScene();

        // サウンドコントローラーの初期化
        SoundController soundController = Singleton<SoundController>.Instance;

        soundController.Music.Initialize();
        soundController.Music.ChangeMusic(SoundConst.SceneMusic.Title, true);

        soundController.Voice.Initialize();
        soundController.Voice.SetSceneVoice(SoundConst.SceneVoice.Title);

        soundController.Effect.Initialize();
        soundController.Effect.Load(SoundConst.SoundEffectScene.System);

        Singleton<SystemManager>.Instance.masterData = new MasterData(Singleton<SystemManager>.Instance.GetJsonReader());
    }
}
