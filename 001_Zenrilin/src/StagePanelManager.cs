/*
 * Stage selection panel for one area. Init shows or hides the event banner and sizes the custom
 * scroll view to match, fills the stage list when the area changes, picks the music, and sets the
 * title bar. The title bar's back button either returns to the world panel or runs a supplied
 * action. Tapping a stage compares the stamina shown in the footer with the stage's cost. Too
 * little opens a prompt that offers the shop. Enough runs an app data check, fetches guest users
 * under a loading screen, stores the chosen user stage in SystemManager and opens the guest select
 * panel.
 */
using System;
using System.Linq;
using Zenrilin.Core.ViewModel;
using Zenrilin.Core.ViewModel.Banner;
using UnityEngine;
using System.Collections.Generic;
using Assets.Common.Scripts.Util;


public class StagePanelManager : UIPanelManager
{
    const string Text_NoStamina = "体力が足りません\nショップで回復しますか？";

    [SerializeField]
    private ScrollViewStage scrollViewStage;

    [SerializeField]
    private QuestEventBannerController eventBannerController;

    /// <summary>
    /// Size handed to the custom scroll view while an event banner is shown.
    /// </summary>
    [SerializeField]
    private Vector2 eventScroolViewSize;

    [SerializeField]
    UICustomScrollView customScrollView;

    /// <summary>
    /// Area currently loaded into the stage list; Init compares against it to skip rebuilding the
    /// same area.
    /// </summary>
    [HideInInspector]
    public QuestAreaMasterViewModel area;

    Action backAction;

    protected override void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        ButtonStage button = caller.GetComponent<ButtonStage>();

        if (button != null)
        {
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            var gmsc = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
            // With 8 stamina shown and a cost of 10, the shop prompt opens; with 10 and 10 the
            // stage proceeds.
            if (gmsc.footerPanel.dispStamina < button.stage.Stamina)
            {
                // Both choices remove the prompt with Remove(2); the shop choice changes scene
                // first.
                var simple = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple");
                simple.Init(Text_NoStamina,
                    "ショップへ",
                    () =>
                    {
                        Singleton<SceneManager>.Instance.ChangeScene("ShopScene", true);
                        Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                        SceneController.sharedUI.Remove<SimplePanelManager>(2);
                    },
                    "閉じる",
                    () =>
                    {
                        Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                        SceneController.sharedUI.Remove<SimplePanelManager>(2);
                    }
                );
            }
            else
            {
                var checker = new DataCheck();
                // The body runs as the callback of the app data check. The forced loading screen
                // stays on until the server answers, and either handler turns it off.
                StartCoroutine(checker.CheckAppData(() =>
                {
                    Singleton<LoadingController>.Instance.ForceLoadingOn(0);
                    var connection = new QuestConnection();

                    Singleton<ServerDataController>.Instance.InitConnectionList();
                    Singleton<ServerDataController>.Instance.AddActionListener(
                        connection.GetActionListenerGetGuestUsers(),
                        () =>
                    {
                        Singleton<LoadingController>.Instance.ForceLoadingOff();
                        // First throws if no user quest matches world, area and stage together.
                        Singleton<SystemManager>.Instance.selectStage = Singleton<SystemManager>.Instance.masterData.UserQuest.First(x => { return x.WorldId == button.stage.WorldId && x.AreaId == button.stage.AreaId && x.StageId == button.stage.StageId; });
                        // Pops two panels before pushing the guest select panel.
                        sceneUI.Pop(2);
                        var select = sceneUI.Push<GuestSelectPanelManager>("UI_Panel_GuestSelect");
                        select.Init();
                    },
                        () =>
                    {
                        Singleton<LoadingController>.Instance.ForceLoadingOff();
                        Debug.Log("StagePanelManager Error");
                    });

                    StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0.0f));
                }));
            }
        }
        else
        {
            base.HandleButton(caller);
        }
    }

    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        // A widget with an empty name is ignored; every other name goes to the base handler.
        // HandleToggle below works the same way.
        var hash = caller.name;
        switch (hash)
        {
            case "": break;
            default: base.HandleSlider(caller); break;
        }
    }

    protected override void HandleToggle(UIWidgetActionToggle caller)
    {
        var hash = caller.name;
        switch (hash)
        {
            case "": break;
            default: base.HandleToggle(caller); break;
        }
    }

    /// <summary>
    /// With isReset false and a new area, neither the list nor the stored area changes, so a later
    /// call for that area still rebuilds.
    /// </summary>
    public void Init(QuestAreaMasterViewModel area, bool isReset = true, Action backAction = null)
    {
        BannerViewModel eventBanner = null;
        // A banner is looked up only when banner data exists and WorldId is not 1000; the first
        // entry with PlaceType 5 is used.
        if (Singleton<SystemManager>.Instance.masterData.Banners != null && area.WorldId != 1000)
        {
            eventBanner = Singleton<SystemManager>.Instance.masterData.Banners.FirstOrDefault(x => { return x.PlaceType == 5; });
        }

        if(eventBannerController.Init(eventBanner))
        {
            customScrollView.Init(eventScroolViewSize, UIWidget.Pivot.Top);
        }
        else
        {
            customScrollView.Reset();
        }

        // Reference comparison, so passing the same object again skips the rebuild.
        if (this.area != area)
        {
            if (isReset)
            {
                var master = Singleton<SystemManager>.Instance.masterData.QuestStageMaster.Where(x => { return x.AreaId == area.AreaId; }).ToArray();
                scrollViewStage.Init(master);
                this.area = area;
            }
        }

        this.backAction = backAction;

        // WorldId 999 selects the special quest music; any other area selects the normal quest
        // music.
        if (area != null && area.WorldId == 999)
        {
            Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.SpecialQuest);
        }
        else
        {
            Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.NomalQuest);
        }

        // The title uses the stored area field, which Init updates only when it rebuilds the list.
        SetGlobalMenu();
    }

    public void SetGlobalMenu()
    {
        var gmsc = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        // Without a back action, the back button removes this panel and pushes the world panel
        // with Init(false).
        gmsc.SetTitleBar(area.Name, () =>
        {
            if (backAction == null)
            {
                sceneUI.Remove<StagePanelManager>("UI_Panel_Stage");
                sceneUI.Push<WorldPanelManager>("UI_Panel_World").Init(false);
            }
            else backAction();
        });
    }
}
