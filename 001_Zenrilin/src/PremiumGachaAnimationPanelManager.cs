/*
 * Drives the premium animation scene in the same way as its normal counterpart. Init starts the
 * animation with the stored results, and the skip button and the end callback both go through
 * NextScene, which changes to the result scene only once.
 */
using UnityEngine;

public class PremiumGachaAnimationPanelManager : UIPanelManager {

    [SerializeField]
    PremiumGachaAnimationController premiumgachaAnimation;

    [HideInInspector]
    public bool isNextScene = false;

    protected override void Awake()
    { }

	public void Init()
    {
        // Init reads GachaResult without a null check, so results must be stored before the scene
        // is enabled.
        this.isNextScene = false;

        Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundConst.SoundEffectDetail_Gacha.CurtainOpen);
        this.premiumgachaAnimation.Init(Singleton<SystemManager>.Instance.GachaResult.GachaResults,() =>
                                                                                            {
								                                                                NextScene();
                                                                                            });
    }

    /// <summary>
    /// Skipボタンを押したらResultsceneに遷移
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
        case "Button_Skip":
            NextScene();
            break;

        default:
            base.HandleButton(caller);
            break;
        }
    }

    /// <summary>
    /// The flag is set after ChangeScene so that repeated calls do nothing. GachaAnimationEnd also
    /// reads it.
    /// </summary>
    public void NextScene()
    {
        if (!this.isNextScene)
        {
            Singleton<SceneManager>.Instance.ChangeScene(SceneManager.SceneList.GachaResultScene);
            this.isNextScene = true;
        }
    }
}
