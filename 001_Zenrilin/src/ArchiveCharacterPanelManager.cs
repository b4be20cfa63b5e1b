/*
 * Drives the character archive screen. It fills the list from the user's owned book numbers, shows
 * an owned/total count and the current sort name, and sets the title bar. One button opens the
 * sort window, which calls Init again when the sort changes. Tapping an owned character opens its
 * detail view, and closing that view pushes this panel back and restores the title bar and footer.
 */
using UnityEngine;

public class ArchiveCharacterPanelManager : UIPanelManager
{
    // キャラ図鑑リストオブジェクト
    public ArchiveCharacterList archiveCharacterList;
    // 図鑑取得済みキャラ数
    [SerializeField]
    UILabel sumLabel;
    [SerializeField]
    UILabel sortButtonLabel;

    /// <summary>
    /// Left empty with no base call, so the base Awake does not run.
    /// </summary>
    protected override void Awake ()
	{
    }

    // 取得条件 指定されたキャラの並びのリストを作る
    public void Init(bool isUpdate = true)
    {
        // With isUpdate false, only the labels and the title are refreshed.
        if (isUpdate)
            archiveCharacterList.Init(Singleton<SystemManager>.Instance.UserArchiveCharacterIds);

        // 取得数
        int ownCount = Singleton<SystemManager>.Instance.UserArchiveCharacterIds != null ? Singleton<SystemManager>.Instance.UserArchiveCharacterIds.Length : 0;

        // 図鑑取得キャラ数
        sumLabel.text = string.Format("{0}", ownCount) + "/" + string.Format("{0}", Singleton<SystemManager>.Instance.masterData.CharacterMaster.Length) + "体";

        // ソートテキスト表示
        SetSortButtonText();
        SetGlobalMenu();
    }

    public void SetGlobalMenu()
    {
        var menuController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        // The title bar's back action changes to MenuScene.
        menuController.SetTitleBar("キャラ図鑑", () =>
        {
            Singleton<SceneManager>.Instance.ChangeScene("MenuScene");
        });
    }
    #region button
    protected override void HandleButton (UIWidgetActionButton caller)
	{
		switch(caller.name)
		{
            case "Button_Sort_ViewList":
            {
                // ソートウィンドウを開く
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                ArchiveCharacterSortPanelManager sheet = sceneUI.Insert<ArchiveCharacterSortPanelManager>("UI_Panel_ArchiveCharacterListSort", order:(int)SceneController.Order.Window);
                sheet.Init();
            }
            break;

            default:
            {
                // Any other button is looked up as an icon; buttons without one are ignored.
                var charaButton = caller.gameObject.GetComponent<ArchiveCharacterIconBase>();
                // The texture is active only for icons initialized as owned, so unowned icons do
                // not open details.
                if (charaButton != null && charaButton.charaTexture.gameObject.activeSelf)
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    // 詳細情報を開く
                    sceneUI.Pop(SceneController.Order.Sheet);
                    // The detail window goes into the shared UI, separate from this scene's UI.
                    var CharacterDetailInfoManager = SceneController.sharedUI.Insert<CharacterDetailInfoSceneManager>("UI_Panel_CharacterDetailInfo", (uint)ZenrilinCode.DrawOrder.NaviDescription, (int)SceneController.Order.Window);
                    CharacterDetailInfoManager.Init(charaButton.charaMaster, () =>
                    {
                        // On close, the archive panel is pushed again and only the title bar and
                        // footer are set; Init is not called, so the list is not rebuilt.
                        var CharacterBook = sceneUI.Push<ArchiveCharacterPanelManager>("UI_Panel_ArchiveCharacterList", order: (int)SceneController.Order.Window);
                        CharacterBook.SetGlobalMenu();
                        Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>().SetFooter();
                    }, "キャラ図鑑詳細");
                }
            }
            break;
		}
	}

    public void SetSortButtonText()
    {
        this.sortButtonLabel.text = SortEx.ToName(Singleton<SystemManager>.Instance.ArchiveCharacterSortType);
    }
    #endregion
	#region slider
	protected override void HandleSlider (UIWidgetActionSlider caller)
	{
		switch (caller.name)
		{
		// An empty name does nothing, and every other caller goes to the base handler.
		case "":
			break;
		default:
			base.HandleSlider (caller);
			break;
		}
	}
	#endregion
	#region toggle
	protected override void HandleToggle (UIWidgetActionToggle caller)
	{
		switch (caller.name)
		{
		case "":
			break;
		default:
			base.HandleToggle (caller);
			break;
		}
	}
	#endregion
}
