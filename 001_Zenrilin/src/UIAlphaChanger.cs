/*
 * Holds a set of widgets, of which only the one at index is meant to be visible. AddIndex steps to
 * the next widget and SetAlpha fades the current one.
 */
using UnityEngine;


public class UIAlphaChanger : MonoBehaviour
{
	public UIWidget[] widgets;

	public int index { get; private set; }

	public void Init(int index = 0)
	{
		this.index = index;

		for (int i = 0; i < this.widgets.Length; i++)
		{
			this.widgets[i].alpha = (i == index ? 1f : 0f);
		}
	}

	public void AddIndex()
	{
		// Wraps around. With 3 widgets, index 2 goes back to 0.
		this.index = this.index >= this.widgets.Length - 1 ? 0 : this.index + 1;
	}

	public void SetAlpha(float value)
	{
		this.widgets[this.index].alpha = value;
	}
}
