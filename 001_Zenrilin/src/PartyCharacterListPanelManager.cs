/*
 * Party character list screen. Init can rebuild the list and always sets a title bar whose back
 * action returns to the party index. Presses on list icons arrive through HandleButton. For a
 * caller carrying a CharacterIconBase, it plays a sound and opens the info popup for that icon.
 * Other button presses do nothing and are not passed to the base handler.
 */
using Zenrilin.Core.ViewModel.User;

public class PartyCharacterListPanelManager : UIPanelManager
{
    public CharacterListBase characterList;

    protected override void Awake()
    {
    }

    /// <summary>
    /// Passing false keeps the existing list contents and only resets the title bar; the info popup
    /// does this when it returns from the detail view.
    /// </summary>
    public void Init(bool isUpdate = true)
    {
        if(isUpdate)
        {
            characterList.Init();
        }
        SetGlobalMenu();
    }

    public void SetGlobalMenu()
    {
        var sceneController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        sceneController.SetTitleBar("キャラ一覧", () =>
        {
            // Back pops this panel and pushes a fresh party index, passing -1 to its Init.
            sceneUI.Pop(2);
            var target = sceneUI.Push<PartyIndexPanelManager>("UI_Panel_PartyIndex", 1);
            target.Init(-1);

        });
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            default:
                break;
        }

        //考え方がいまいち不安だしオーバーロードでやれ感がすごいけど
        //なんか動きそうだから今回はこれ
        var iconBase = caller.gameObject.GetComponent<CharacterIconBase>();
        if (iconBase != null)
        {
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

            var target = sceneUI.Insert<PartyCharaInfoPanelManager>("UI_Panel_PartyCharaInfo", 101, 1);
            target.Init(iconBase);
            return;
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
}
