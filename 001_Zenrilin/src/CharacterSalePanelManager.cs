/*
 * Panel that hosts the sale list. Init initialises the embedded CharacterListSale and then
 * installs a title bar whose back action unwinds the UI stack to the party index screen. Button
 * events stop here and are not passed to the base handler, while slider and toggle events fall
 * through to it.
 */
using Zenrilin.Core.ViewModel.User;

public class CharacterSalePanelManager : UIPanelManager
{

    public CharacterListSale characterListSale;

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
            case "":
                break;
            default:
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
    /// Called right after the panel is pushed, as the debug starter does, so the list and the title
    /// bar are both set up before the panel is used.
    /// </summary>
    public void Init()
    {
        characterListSale.Init();
        SetGlobalMenu();
    }

    public void SetGlobalMenu()
    {
        var sceneController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        sceneController.SetTitleBar("お別れ", () =>
        {
            // Back action: pops down to this panel, pops it as well, then pushes a fresh party
            // index panel, passing -1 to its Init.
            sceneUI.PopUntil(this, 2);
            sceneUI.Pop(2);
            var target = sceneUI.Push<PartyIndexPanelManager>("UI_Panel_PartyIndex", 1);
            target.Init(-1);
        });
    }

}
