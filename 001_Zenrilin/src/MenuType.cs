using UnityEngine;

/// <summary>
/// Fills one menu row from a view model. The atlas is set before the sprite name, so the name is
/// looked up in the menu atlas.
/// </summary>
public class MenuType : MonoBehaviour
{
	/// <summary>
	/// タイトルラベル
	/// </summary>
	[SerializeField]
	private UILabel titleLabel;
	/// <summary>
	/// テキストラベル
	/// </summary>
	[SerializeField]
	private UILabel textLabel;
	/// <summary>
	/// スプライトイベントタイプ
	/// </summary>
	[SerializeField]
	private GameObject spriteEventType;
	/// <summary>
	/// メニューアトラス
	/// </summary>
	[SerializeField]
	private UIAtlas menuAtlas;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="menuViewModel">メニュービューモデル</param>
	public void Init(MenuViewModel menuViewModel)
	{
		// タイトルラベルセット
		this.titleLabel.text = menuViewModel.TitleMsg;
		// テキストラベルセット
		this.textLabel.text = menuViewModel.TextMsg;
		// スプライトイベントタイプセット
		this.spriteEventType.GetComponent<UISprite>().atlas = menuAtlas;
		this.spriteEventType.GetComponent<UISprite>().spriteName = menuViewModel.SpriteName;
	}
}
