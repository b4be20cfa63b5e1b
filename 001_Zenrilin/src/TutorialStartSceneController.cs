/*
 * Starts the tutorial opening. It plays the opening music, makes sure the global menu scene is
 * present, and then pushes and starts the opening panel.
 */
using System.Collections;
using UnityEngine;

public class TutorialStartSceneController : SceneController
{
    public enum StoryID
    {
        First = 1,
        Middle = 2,
        Last = 3,
    };

    public override void EnableScene()
    {
        base.EnableScene();

        Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.TutorialOP, true, 0.5f, 0.5f);

        // グローバルメニューシーン起動待ち
        StartCoroutine(GlobalMenuSceneWait());
    }

    private IEnumerator GlobalMenuSceneWait()
    {
        GlobalMenuSceneController gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        // If the controller already exists, the panel is set up at once without checking isActive.
        // Otherwise the scene is loaded asynchronously and polled each frame until it is found and
        // active.
        if (gm == null)
        {
            Singleton<SceneManager>.Instance.AddAsynchronusScene(SceneConst.SCENE_GLOBAL_MENU);
            while (true)
            {
                gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
                if (gm != null && gm.isActive)
                {
                    break;
                }
                yield return 0;
            }
        }

        SetPanel();
    }


    public void SetPanel()
    {
        // パネル生成
        TutorialOpeningPanelManager tutorialOP = sceneUI.Push<TutorialOpeningPanelManager>(UIConst.PANEL_TUTORIAL_OPENING, 1);
        tutorialOP.Init();
    }
}
