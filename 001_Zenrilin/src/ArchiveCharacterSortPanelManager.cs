/*
 * Sort selection window for the archive list. Init loads the saved sort type into the SortWindow.
 * The sort button waits until the end of the frame, reads the selection, and only when it differs
 * saves it and reinitializes the archive panel. Both the cancel path and the sort path close the
 * sheet.
 */
using UnityEngine;
using System.Collections;

public class ArchiveCharacterSortPanelManager : UIPanelManager
{
    // 並び替えオブジェクト
    public SortWindow sortWindow;

    protected override void Awake ()
	{
	}

	protected override void HandleButton (UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
        // 戻るボタン
		case "Button_Cancel":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
			sceneUI.Pop (SceneController.Order.Sheet);
			break;

        // ソートボタン
		case "Button_Sort":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            // The string overload of StartCoroutine needs this name to match the method exactly.
            StartCoroutine("WaitForOneFrame");
			break;

		default:
			base.HandleButton (caller);
			break;
		}
	}
	
	protected override void HandleSlider (UIWidgetActionSlider caller)
	{
		switch (caller.name)
		{
		case "":
			break;
		default:
			base.HandleSlider (caller);
			break;
		}
	}
	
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

    /// <summary>
    /// ソート初期化
    /// </summary>
    public void Init()
    {
        // 作成されたゴオートソートオブジェクトのソートボタン、関数アクションリストセット
        sortWindow.Init(Singleton<SystemManager>.Instance.ArchiveCharacterSortType);
    }

    /// <summary>
    /// ソート実行.
    /// </summary>
    private IEnumerator WaitForOneFrame()
    {
        yield return new WaitForEndOfFrame();
        var selectType = sortWindow.GetSelectSortType();

        // ソートの選択値が初期値と異なる時のみソート実行
        if (Singleton<SystemManager>.Instance.ArchiveCharacterSortType != selectType)
        {
            Singleton<SystemManager>.Instance.ArchiveCharacterSortType = selectType;
            // Init's default isUpdate of true rebuilds and re-sorts the list.
            sceneUI.Find<ArchiveCharacterPanelManager>("UI_Panel_ArchiveCharacterList").Init();
        }
        // Runs whether or not the sort changed.
        sceneUI.Pop(SceneController.Order.Sheet);
    }
}
