// Stand-in for NGUI's UIPanel: keeps depth, alpha and clipping; draws nothing.
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth;
	public bool widgetsAreStatic;
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	// The clip size when the panel clips, else the screen's size.
	public Vector2 GetViewSize()
	{
		if (baseClipRegion.z > 0f && baseClipRegion.w > 0f)
			return new Vector2(baseClipRegion.z, baseClipRegion.w);
		return new Vector2(Screen.width, Screen.height);
	}
}
