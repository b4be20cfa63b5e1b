/*
 * Greys out or restores a button: Awake caches the first BoxCollider, UISprite and UILabel found
 * on this object or its children, and SetActive switches clicks on or off and tints both visuals.
 */
using UnityEngine;

public class ButtonActiveController : MonoBehaviour
{
	#region 変数
	private BoxCollider collider;
	private UISprite sprite;
	private UILabel label;

	#endregion

	#region メソッド
	#region Monobehaiviourメソッド
	private void Awake()
	{
		collider = this.GetComponentInChildren<BoxCollider>();
		sprite = this.GetComponentInChildren<UISprite>();
		label = this.GetComponentInChildren<UILabel>();
	}
	#endregion

	public void SetActive(bool isActive)
	{
		collider.enabled = isActive;

		if( isActive )
		{
			Color activeColor = new Color(1,1,1);

			label.color = activeColor;
			sprite.color = activeColor;
		}
		else
		{
			// Half-intensity grey; the three-argument Color keeps alpha at 1, so the button dims
			// but stays visible.
			Color disactiveColor = new Color(0.5f,0.5f,0.5f);

			label.color = disactiveColor;
			sprite.color = disactiveColor;
		}
	}
	#endregion
}
