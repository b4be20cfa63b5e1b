/*
 * Routes taps on a debug menu panel to scene changes. Each menu item is identified by the name of
 * the widget's GameObject. Most items pop two entries off the shared scene UI and then load a
 * target scene, and some also end the global menu scene controller first. The story item reads a
 * numeric story id from a label and creates a default game-standard master when none is loaded.
 * Unmatched names fall through to the base panel manager.
 */
using UnityEngine;

public class DebugMenuPanelManager : UIPanelManager
{
    [SerializeField]
    private MenuList menuList;
    [SerializeField]
    private UILabel storyIdLabel;
    
    protected override void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Dispatch is by caller.name, so renaming a button GameObject in the scene sends its taps to
    /// the default branch instead.
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name) {
        case "DebugMenuItemType_01":
                
                // Here and in every scene-changing case, Pop(2) on the shared UI runs before
                // ChangeScene. Item 40 is the only named case that leaves the UI stack untouched.
                SceneController.sharedUI.Pop(2);
                SceneManager.Instance.ChangeScene("SoundTestScene", true, true, null, null, false);
            break;
        case "DebugMenuItemType_02":
                SceneController.sharedUI.Pop(2);
                SceneManager.Instance.ChangeScene("UserAgentInfomationScene", true, true, null, null, false);
            break;
        case "DebugMenuItemType_03":
                SceneController.sharedUI.Pop(2);
                SceneManager.Instance.ChangeScene("TimeDebugScene", true, true, null, null, false);
            break;
        case "Button_Story":
            // StoryScene is entered with GameStandardMaster non-null: a freshly constructed view
            // model is put in place when master data has none.
            if (SystemManager.Instance.masterData.GameStandardMaster == null) {
                SystemManager.Instance.masterData.GameStandardMaster = new Zenrilin.Core.ViewModel.Master.GameStandardMaster3ViewModel ();
            }

            // int.Parse throws on empty or non-numeric label text. Because this runs before any
            // pop or scene change, a bad id leaves the menu where it is.
            SystemManager.Instance.selectStoryId = int.Parse(storyIdLabel.text);

                SceneController.sharedUI.Pop(2);

                // Only the story, GameScene (item 20) and caching debug (item 51) paths end the
                // global menu controller, and only when one is found; the other destinations skip
                // this step.
                var globalMenuSceneController = SceneManager.Instance.GetSceneController<GlobalMenuSceneController>();
                if (globalMenuSceneController != null) globalMenuSceneController.EndAll();

            SceneManager.Instance.ChangeScene("StoryScene", true, true, null, null, false);
            break;
        case "DebugMenuItemType_99":
                SceneController.sharedUI.Pop(2);
                SceneManager.Instance.ChangeScene("TitleScene", true, true, null, null, false);
            break;
        case "DebugMenuItemType_20":
                SceneController.sharedUI.Pop(2);

                var globalMenuSceneController2 = SceneManager.Instance.GetSceneController<GlobalMenuSceneController>();
                if (globalMenuSceneController2 != null) globalMenuSceneController2.EndAll();
                
                SceneManager.Instance.ChangeScene("GameScene", true, true, null, null, false);
            break;
        case "DebugMenuItemType_30":
            SceneController.sharedUI.Pop(2);
            SceneManager.Instance.ChangeScene("TutorialStartScene", true, true, null, null, false);
            break;
        case "DebugMenuItemType_40":
            // This item acts in place: it deletes the tutorial-end panels and neither pops the UI
            // nor changes scene.
            SystemManager.Instance.DeleteTutorialEndPanels();
            break;
        case "DebugMenuItemType_50":
            SceneController.sharedUI.Pop (2);

            SceneManager.Instance.ChangeScene ("CharacterDebugScene", true, true, null, null, false);
            break;
        case "DebugMenuItemType_51":
            SceneController.sharedUI.Pop (2);

                var globalMenuSceneController3 = SceneManager.Instance.GetSceneController<GlobalMenuSceneController>();
                if (globalMenuSceneController3 != null) globalMenuSceneController3.EndAll();

            SceneManager.Instance.ChangeScene ("CachingDebugScene", true, true, null, null, false);
            break;
        case "DebugMenuItemType_60":
            SceneController.sharedUI.Pop (2);

                SceneManager.Instance.ChangeScene ("EffectDebugScene", true, true, null, null, false);
            break;
        default:
            // Any button name not listed above, including close buttons handled by the base class,
            // goes to UIPanelManager.
            base.HandleButton(caller);
            break;
        }
    }

    /// <summary>
    /// No sliders or toggles are handled here; every name falls straight through to the base class.
    /// </summary>
    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        switch (caller.name)
        {
            default:
                base.HandleSlider(caller);
                break;
        }
    }

    protected override void HandleToggle(UIWidgetActionToggle caller)
    {
        switch (caller.name)
        {
            default:
                base.HandleToggle(caller);
                break;
        }
    }
}
