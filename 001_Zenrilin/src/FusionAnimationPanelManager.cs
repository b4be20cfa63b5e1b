/*
 * Prepares the fusion animation panel from state already stored in SystemManager. Init finds the
 * fused equip character, loads its full-body texture from the asset bundle cache, and picks the
 * icon layout that matches how many material characters were selected. It then loads one icon per
 * selected character and gives the animation controller the success-message object for the
 * result's success level. Init must run after SystemManager.selectFusionCharacterIds and
 * masterData.FusionResult are set; FusionAnimationSceneDebug sets both before enabling the scene.
 * The Skip button jumps straight to AnimationResultScene, and other input goes to UIPanelManager.
 */
using System;
using System.Linq;
using DG.Tweening;
using Zenrilin.Core.ViewModel.Master;
using UnityEngine;
using Object = UnityEngine.Object;

public class FusionAnimationPanelManager : UIPanelManager {
    public FusionAnimationController animationController;
    public UITexture characterTexture;
    public GameObject[] icons;
    public GameObject[] success;

    protected override void Awake() {
    }

    // Use this for initialization
    private void Start() {

    }

    // Update is called once per frame
    private void Update() {

    }

    protected override void HandleButton(UIWidgetActionButton caller) {
        switch (caller.name) {
            case "Button_Skip":
                Singleton<SceneManager>.Instance.ChangeScene("AnimationResultScene", true, true);
                break;
            default:
                base.HandleButton(caller);
                break;
        }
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

    public void Init() {

        // First throws InvalidOperationException if no owned equip character has the result's
        // EquipId.
        var character = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.First(x=>x.EquipId == Singleton<SystemManager>.Instance.masterData.FusionResult.EquipId);
        var charaMaster =  MasterDataSelecter.GetCharacterMaster(character);

        // Clearing the texture first keeps the previous character from showing while the
        // asynchronous load runs; the success callback fills it in later.
        characterTexture.mainTexture = null;
        StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache("Character_Full_" + charaMaster.TextureId, (string succeeded, Texture tex) => {
            characterTexture.mainTexture = tex;
        }, (string failed, string reason) => {
            Debug.LogError(failed + ":" + reason + " AsssetBundleError Full " + charaMaster.TextureId);
        }));
        // The icons array holds one layout per selection count, indexed from zero; for example, 3
        // selected ids use icons[2].
        animationController.icons = icons[Singleton<SystemManager>.Instance.selectFusionCharacterIds.Length - 1];
        var textures = animationController.icons.GetComponentsInChildren<UITexture>(true);
        
        // This assumes the chosen layout has at least as many child UITextures as there are
        // selected ids; child order decides which slot gets which character.
        for (int i = 0; i < Singleton<SystemManager>.Instance.selectFusionCharacterIds.Length; i++) {
            LoadIconTexture(textures[i], Singleton<SystemManager>.Instance.selectFusionCharacterIds[i]);
        }

        // SuccessLevel is 1-based here, so level 3 maps to success[2]; only slot 0 of the
        // controller's message array is replaced.
        animationController.succesMessage[0] = success[Singleton<SystemManager>.Instance.masterData.FusionResult.SuccessLevel - 1];
    }

    public void LoadIconTexture(UITexture texture, int characterID) {
        
        // Looks the character up in master data by id and fills the given texture slot, clearing
        // it first for the same reason as the full-body image.
        var characterMaster = Singleton<SystemManager>.Instance.masterData.CharacterMaster.FirstOrDefault(x => x.CharacterId== characterID);
        texture.mainTexture = null;
        // The coroutine runs on the SystemManager's GameObject instead of this panel, so the load
        // depends on that object staying active rather than on this panel.
        Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache("Character_Icon_" + characterMaster.TextureId, (string succeeded, Texture tex) => {
            texture.mainTexture = tex;
        }, (string failed, string reason) => {
            Debug.LogError(failed + ":" + reason + " AsssetBundleError Icon " + characterMaster.TextureId);
        }));
    }
}
