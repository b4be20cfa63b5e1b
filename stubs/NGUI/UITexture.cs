// Stand-in for NGUI's UITexture: keeps its texture and material; pixel-perfect takes the texture's size.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
	public Material material;

	public override void MakePixelPerfect()
	{
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}
