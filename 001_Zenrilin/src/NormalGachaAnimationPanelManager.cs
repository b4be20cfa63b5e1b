/*
 * Drives the normal animation scene. Init starts the animation with the stored results. Both the
 * skip button and the animation's end callback go through NextScene, which changes to the result
 * scene only once.
 */
using UnityEngine;

public class NormalGachaAnimationPanelManager : UIPanelManager {

    [SerializeField]
    NormalGachaAnimationController normalgachaAnimation;

    [HideInInspector]
    public bool isNextScene = false;

    protected override void Awake()
    { }

	public void Init()
    {
        // Without stored results nothing plays, and isNextScene keeps its current value.
        if (Singleton<SystemManager>.Instance.GachaResult != null)
        {
            isNextScene = false;
            Debug.Log(Singleton<SystemManager>.Instance.GachaResult.GachaResults);
			Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundConst.SoundEffectDetail_Gacha.CurtainOpen);
            normalgachaAnimation.Init(Singleton<SystemManager>.Instance.GachaResult.GachaResults, () =>
                                                                                        {
									            	                                        NextScene();
                                                                                        });
        }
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
    /// isNextScene is set after ChangeScene, so a second call from skip or from the end callback
    /// does nothing. GachaAnimationEnd reads the same flag.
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
