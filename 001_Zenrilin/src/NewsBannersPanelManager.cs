/*
 * Builds the news-banner panel. Init fills the banner list from master data, sets a title bar
 * whose back action pops two UI levels and pushes a menu-list panel showing the global menu, then
 * shows the footer. Pressing a button that carries a BannerType plays a push sound, logs its name
 * and calls GoforWord.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class NewsBannersPanelManager : UIPanelManager {

    [SerializeField]
    private BannerList bannerList;

    protected override void Awake() {
    }

    public void Init()
    {
        // 初期化
        bannerList.Init(SystemManager.Instance.masterData.Banners);


        GlobalMenuSceneController gmsc = SceneManager.Instance.GetSceneController<GlobalMenuSceneController>();
        // タイトル文字列設定
        // タイトルバー表示
        gmsc.SetTitleBar(
            "最新情報",
            delegate ()
            {
                // 左上 戻るボタンActionEvent
                // UI 先頭まで戻る
                sceneUI.Pop(2);
                // GlobalMenu を作成し Push
                var panel = sceneUI.Push<MenuListPanelManager>("UI_Panel_MenuList");
                panel.SetGlobalMenu();
            }
        );
        // Footer を表示
        gmsc.SetFooter();
    }

    protected override void HandleButton(UIWidgetActionButton caller) {
        // Buttons without a BannerType component are ignored, with no sound played.
        var bannerType = caller.gameObject.GetComponent<BannerType>();
        if (bannerType != null)
        {
            SoundController.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            Debug.Log(bannerType.name);
            bannerType.GoforWord();
        }
    }

    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        // Only an empty caller name returns early; every other name goes on to the base handler.
        switch (caller.name) {
        case "":
            return;
        }
        base.HandleSlider(caller);
    }

    protected override void HandleToggle(UIWidgetActionToggle caller)
    {
        switch (caller.name) {
        case "":
            return;
        }
        base.HandleToggle(caller);
    }
}
