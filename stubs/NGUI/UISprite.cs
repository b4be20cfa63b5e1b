// Stand-in for NGUI's UISprite: keeps its atlas and sprite name.
public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}
