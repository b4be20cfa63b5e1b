/*
 * Holds the shop's index panel and a debug harness that pushes it. The panel shows the user's
 * current character and friend slot counts and opens a child panel for each shop button: the year
 * select panel for one, the goods-buy panel with a ShopGoodsType for the other three. While a
 * child panel is open the effect camera is off, and the callback passed to the child turns it back
 * on.
 */
using Zenrilin.Core.ViewModel.User;
using UnityEngine;

public class ShopIndexDebug : MonoBehaviour
{
    public void EventStart()
    {
        ShopIndexPanelManager current=Singleton<DebugScene>.Instance.sceneUI.Push <ShopIndexPanelManager> ("UI_Panel_ShopIndex",1);
        current.Init();
    }
}

public class ShopIndexPanelManager : UIPanelManager
{
    [SerializeField]
    UILabel characterCurrentMax;
    [SerializeField]
    UILabel friendCurrentMax;

    [SerializeField] GameObject effect_camera;

    /// <summary>
    /// Shared with GoodsBuyPanelManager, whose Init branches on these three values.
    /// </summary>
    public enum ShopGoodsType
    {
        Stamina,
        CharacterLimit,
        FriendLimit
    }

    public ShopGoodsType GetGoodsType
    {
        get;
        set;
    }

    /// <summary>
    /// The body is left empty, so base.Awake does not run for this panel.
    /// </summary>
    protected override void Awake()
    {
        
    }

    public void Init()
    {
        SetGlobalMenu();
        effect_camera.SetActive(true);
        characterCurrentMax.text = string.Format("現在{0}枠", Singleton<SystemManager>.Instance.masterData.UserBase.GetMaxCharacterNum());
        friendCurrentMax.text = string.Format("現在{0}枠", Singleton<SystemManager>.Instance.masterData.UserBase.GetMaxFriendNum());
    }
    /// <summary>
    /// This refreshes only the two counts, leaving the title bar and camera alone, so it can be
    /// called while the panel stays open.
    /// </summary>
    public void UpdateFrame()
    {
        characterCurrentMax.text = string.Format("現在{0}枠", Singleton<SystemManager>.Instance.masterData.UserBase.GetMaxCharacterNum());
        friendCurrentMax.text = string.Format("現在{0}枠", Singleton<SystemManager>.Instance.masterData.UserBase.GetMaxFriendNum());
    }

    public void SetGlobalMenu()
    {
        GlobalMenuSceneController globalMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        globalMenu.SetTitleBar("ショップ", null, null, null);
        globalMenu.EndInformation();
        effect_camera.SetActive(true);
    }

    #region Manager

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Gold":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // The year select panel is inserted with 99, where the goods-buy panels use 101.
                // Each child gets a callback that re-enables the effect camera, which is turned
                // off only after the child has been initialised.
                YearSelectPanelManager yearSelect = sceneUI.Insert<YearSelectPanelManager>("UI_Panel_YearSelect", 99, 1);
                yearSelect.Init(true, () => { effect_camera.SetActive(true); });
                effect_camera.SetActive(false);
                break;
            case "Button_Sniew":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // goodsBuyPanel is declared in this case, but the whole switch block shares one
                // scope, so later cases reuse the variable after assigning it.
                GoodsBuyPanelManager goodsBuyPanel = sceneUI.Insert<GoodsBuyPanelManager>("UI_Panel_GoodsBuy", 101, 1);
                // GetGoodsType records the last chosen goods type on this panel before the type is
                // passed to Init.
                GetGoodsType = ShopGoodsType.Stamina;
                goodsBuyPanel.Init(GetGoodsType, () => { effect_camera.SetActive(true); });
                effect_camera.SetActive(false);
                break;
            case "Button_Character":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                GetGoodsType = ShopGoodsType.CharacterLimit;
                goodsBuyPanel = sceneUI.Insert<GoodsBuyPanelManager>("UI_Panel_GoodsBuy", 101, 1);
                goodsBuyPanel.Init(GetGoodsType, () => { effect_camera.SetActive(true); });
                effect_camera.SetActive(false);
                break;
            case "Button_Friend":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                GetGoodsType = ShopGoodsType.FriendLimit;
                goodsBuyPanel = sceneUI.Insert<GoodsBuyPanelManager>("UI_Panel_GoodsBuy", 101, 1);
                goodsBuyPanel.Init(GetGoodsType, () => { effect_camera.SetActive(true); });
                effect_camera.SetActive(false);
                break;
            default:
                base.HandleButton(caller);
                break;
        }
    }

    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        switch (caller.name)
        {
            // A control with an empty name is swallowed, and every other slider goes to the base
            // handler; HandleToggle below follows the same pattern.
            case "":
                break;
            default:
                base.HandleSlider(caller);
                break;
        }
    }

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

    #endregion

}
