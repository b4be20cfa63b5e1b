/*
 * Toggle button tied to one sort type: Awake runs the base setup, then writes that type's display
 * name into both the on and off labels.
 */
using UnityEngine;

public class ButtonSort : ToggleButtonChangeObject
{
	#region 変数

	public SortWindow.SortType type;

	public UILabel onTextLabel;
	public UILabel offTextLabel;
	#endregion

	#region メソッド
	#region Monobehaviourメソッド
	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		base.Awake();

		string name = SortEx.ToName( this.type );

		this.offTextLabel.text = name;
		this.onTextLabel.text = name;
	}
	#endregion
	#endregion
}
