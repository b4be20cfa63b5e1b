using UnityEngine;
using System;

/// <summary>
/// チェック ボタン
/// 呼ばれたらコントローラにアクションを返すとともに
/// 見た目上のチェックを入れたり外したりする
/// </summary>
public class CheckBoxButton : MonoBehaviour
{
    // チェックマークの入ったボタン
    [SerializeField]
    private GameObject markSprite;

    /// <summary>
    /// ボタン タップのアクション
    /// </summary>
    private Action ItemAction;

    /// <summary>
    /// チェックボタン タップのアクション
    /// </summary>
    private Action CheckControllerAction;

    /// <summary>
    /// Each Init replaces both callbacks, and a null callback makes that tap do nothing. The mark
    /// is set only here, never by a click.
    /// </summary>
    public void Init(bool isTrue = false, Action checkAction = null, Action itemClick = null)
    {
        markSprite.SetActive(isTrue);
        CheckControllerAction = checkAction;
        ItemAction = itemClick;
    }

    /// <summary>
    /// チェックボタン押したとき
    /// </summary>
    public void CheckButtonClick()
    {
        if (CheckControllerAction != null)
            CheckControllerAction();
    }

    /// <summary>
    /// 全部のボタンを押したとき
    /// </summary>
    public void ItemButtonClick()
    {
        if (ItemAction != null)
            ItemAction();
    }
}
