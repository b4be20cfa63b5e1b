/*
 * Panel for picking the base character of a fusion. Tapping a character icon plays a sound, pops
 * this panel and pushes the confirmation panel, initialised with that character. Init fills the
 * character list and sets the title bar, whose back action returns to the party index panel.
 */
using UnityEngine;

public class FusionBaseSelectPanelManager : UIPanelManager {
    public CharacterListBase characterList;

    protected override void Awake() {
    }

    void Start() {
    }

    void Update() {
    }

    protected override void HandleButton(UIWidgetActionButton caller) {
        // CharacterIconBaseクリック時処理
        CharacterIconBase icon = caller.gameObject.GetComponent<CharacterIconBase>();
        // Buttons without a CharacterIconBase component are ignored and never reach the base
        // handler.
        if (icon != null) {
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            sceneUI.Pop();
            Debug.Log("CharacterIcon " + icon);
            FusionConfirmationPanelManager panelManager = sceneUI.Push<FusionConfirmationPanelManager>("UI_Panel_FusionConfirmation");
            panelManager.Init(icon.equipChara);
        }
    }

    protected override void HandleSlider(UIWidgetActionSlider caller) {
        switch (caller.name) {
        // An empty name does nothing; every other slider goes to the base handler.
        case "":
            break;
        default:
            base.HandleSlider(caller);
            break;
        }
    }

    protected override void HandleToggle(UIWidgetActionToggle caller) {
        switch (caller.name) {
        case "":
            break;
        default:
            base.HandleToggle(caller);
            break;
        }
    }

    public void Init() {
        characterList.Init();
        SetGlobalMenu();
    }

    public void SetGlobalMenu() {
        GlobalMenuSceneController globalMenuController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();

        globalMenuController.SetTitleBar("ベース選択", () => {
            sceneUI.Pop();
            PartyIndexPanelManager panelManager = sceneUI.Push<PartyIndexPanelManager>("UI_Panel_PartyIndex");
            panelManager.Init(-1);
        });
    }

    /// <summary>長押し時画面</summary>
    private void longPressIcon(CharacterIconBase icon) {
        // Pops this panel and inserts the detail panel one depth above the current highest. Its
        // close callback pushes a new base select panel on the debug scene's UI and only sets its
        // title bar, without calling Init.
        sceneUI.Pop();
        CharacterDetailInfoSceneManager panelManager = SceneController.sharedUI.Insert<CharacterDetailInfoSceneManager>("UI_Panel_CharacterDetailInfo", sceneUI.highestDepth + 1);
        panelManager.Init(icon.equipChara, () => {
            FusionBaseSelectPanelManager characterPanel = Singleton<DebugScene>.Instance.sceneUI.Push<FusionBaseSelectPanelManager>("UI_Panel_FusionBaseSelect");
            characterPanel.SetGlobalMenu();
        }, false);
    }
}
