/*
 * Evolution animation screen. Init looks up the evolution chosen in
 * SystemManager.selectEvolutionId and starts loading the before and after full-body textures. It
 * then picks the icon group that matches the evolution's material count and fills that group's
 * textures with the material characters' icons. Texture loads run as coroutines on this panel;
 * each writes into its UITexture when it finishes or logs an error if it fails. The skip button
 * changes straight to the result scene, and other widget events go to the base handlers.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 進化アニメーション画面制御
/// </summary>
public class EvolutionAnimationPanelManager : UIPanelManager {
    
    public EvolutionAnimationController animationController;

    public UITexture beforeCharacterTexture;
    public UITexture afterCharacterTexture;

    /// <summary>
    /// Icon groups are indexed by material count minus one: index 0 holds the group for one
    /// material, index 1 the group for two, and so on.
    /// </summary>
    public GameObject[] icons;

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
    /// ボタンが押された時
    /// </summary>
    /// <param name="caller"></param>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Skip":
                // とりあえず戻るだけ
                Singleton<SceneManager>.Instance.ChangeScene("AnimationResultScene");
                break;
            default:
                base.HandleButton(caller);
                break;
        }
    }

    /// <summary>
    /// スライダーが動いた時
    /// </summary>
    /// <param name="caller"></param>
    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        switch (caller.name)
        {
            case "":
                break;
            default:
                base.HandleSlider(caller);
                break;
        }
    }

    /// <summary>
    /// Toggleが切り替わった時
    /// </summary>
    /// <param name="caller"></param>
    protected override void HandleToggle(UIWidgetActionToggle caller)
    {
        switch (caller.name)
        {
            case "":
                break;
            default:
                base.HandleToggle(caller);
                break;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // First throws if no evolution matches the selected id, so selectEvolutionId must be set
        // beforehand, as the debug starter does.
        var evolution =
            Singleton<SystemManager>.Instance.masterData.EvolutionMaster.First(
                x => x.EvolutionId == Singleton<SystemManager>.Instance.selectEvolutionId);

        LoadFullTexture(beforeCharacterTexture, evolution.BeforeCharacterId);
        LoadFullTexture(afterCharacterTexture, evolution.AfterCharacterId);

        // With 3 materials, icons[2] is chosen; with zero materials the index is -1 and the array
        // access throws.
        animationController.icons = icons[evolution.Materials.Length - 1];

        // Passing true includes inactive children, so the textures of a hidden group are found
        // too. Textures are matched to materials by child order, so the group needs at least as
        // many UITextures as there are materials.
        var textures = animationController.icons.GetComponentsInChildren<UITexture>(true);
        for(var i = 0;i< evolution.Materials.Length;i++)
        {
            // Each material's icon load runs on its own, and the icons can arrive in any order
            // after Init returns.
            LoadIconTexture(textures[i], evolution.Materials[i].MaterialCharacterId);
        }
    }

    /// <summary>
    /// 立ち絵を読み込む
    /// </summary>
    /// <param name="texture"></param>
    /// <param name="characterID"></param>
    public void LoadFullTexture(UITexture texture, int characterID)
    {
        // First throws when the character id is missing from the master data.
        var target = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == characterID);

        //立ち絵をロード
        texture.mainTexture = null;
        // The texture was cleared just before, so no earlier image shows while the asset bundle
        // loads; the success callback fills it in later.
        StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>(
            "Character_Full_" + target.TextureId,
            (succeeded, tex) =>
            {
                texture.mainTexture = tex;
            },
            (failed, reason) =>
            {
                Debug.LogError(failed + ":" + reason + " AsssetBundleError Full " + target.TextureId);
            }, false
        ));
    }

    /// <summary>
    /// アイコンを読み込む
    /// </summary>
    /// <param name="texture"></param>
    /// <param name="characterID"></param>
    public void LoadIconTexture(UITexture texture, int characterID)
    {
        // Same flow as LoadFullTexture, but it builds the asset name from the icon prefix.
        var target = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == characterID);

        //アイコンをロード
        texture.mainTexture = null;
        StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>(
            "Character_Icon_" + target.TextureId,
            (succeeded, tex) =>
            {
                texture.mainTexture = tex;
            },
            (failed, reason) =>
            {
                Debug.LogError(failed + ":" + reason + " AsssetBundleError Icon " + target.TextureId);
            }, false
        ));
    }
}
