/*
 * Enables the normal animation scene. It calls EndAll on the global menu scene controller and
 * pushes and initialises the animation panel. It then switches the music to the gacha track and
 * reinitialises sound effects, loading the system and gacha sets.
 */
using UnityEngine;

public class NormalGachaAnimationSceneController : SceneController {

    public override void EnableScene()
    {
        base.EnableScene();
        Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>().EndAll();
		NormalGachaAnimationPanelManager normalGachaManager = sceneUI.Push<NormalGachaAnimationPanelManager>("UI_Panel_NormalGachaAimationScene",1);
        normalGachaManager.Init();
		
        Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.Gacha);
        Singleton<SoundController>.Instance.Effect.Initialize();
        Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.System);
        Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.Gacha);
    }
}
