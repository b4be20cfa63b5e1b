/*
 * Panel for picking fusion materials for a base character through its CharacterListFusion. Both
 * Enter and the title bar's back action pop this panel and push a new confirmation panel. That
 * panel gets the list's current selection, raw cost and experience gain, so either way of leaving
 * keeps the selection. Button events go straight to the base handler.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.User;

public class FusionMaterialSelectPanelManager : UIPanelManager {
    public CharacterListFusion characterListFusion;

    protected override void Awake() {
    }

    void Start() {
    }

    void Update() {
    }

    protected override void HandleButton(UIWidgetActionButton caller) {
        base.HandleButton(caller);
    }

    protected override void HandleSlider(UIWidgetActionSlider caller) {
        switch (caller.name) {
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

    /// <summary>
    /// materialCharaIcons may be null, as in the debug scene; the list then gets a null
    /// preselection.
    /// </summary>
    public void Init(UserEquipCharacterViewModel baseChara, CharacterIconSelectFusionMaterial[] materialCharaIcons) {
        characterListFusion.Init(baseChara, materialCharaIcons);
        SetGlobalMenu();
    }

    public void SetGlobalMenu() {
        GlobalMenuSceneController globalMenuController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();

        globalMenuController.SetTitleBar("素材選択", () => {
            sceneUI.Pop();
            FusionConfirmationPanelManager panelManager = sceneUI.Push<FusionConfirmationPanelManager>("UI_Panel_FusionConfirmation");
            panelManager.Init(characterListFusion.selectIcons, characterListFusion.consumptionPoint, characterListFusion.expPoint);
        });
    }

    /// <summary>
    /// Unlike the back action in SetGlobalMenu, this also plays the push sound.
    /// </summary>
    public void Enter() {
        Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

        sceneUI.Pop();
        FusionConfirmationPanelManager panelManager = sceneUI.Push<FusionConfirmationPanelManager>("UI_Panel_FusionConfirmation");
        panelManager.Init(characterListFusion.selectIcons, characterListFusion.consumptionPoint, characterListFusion.expPoint);
    }
}
