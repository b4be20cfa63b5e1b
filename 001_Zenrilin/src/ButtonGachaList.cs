using UnityEngine;
using Zenrilin.Core.ViewModel.Master;

/// <summary>
/// One gacha in the gacha list; a tap is handled by the list panel, which reads gachaMaster.
/// </summary>
public class ButtonGachaList : MonoBehaviour
{
	[SerializeField]
	private UITexture bannerTexture;

	public GachaMasterViewModel gachaMaster { get; private set; }

	/// <summary>
	/// The list rows show the gacha's banner image. The fixed premium and normal buttons use the
	/// same class with their own art, so they have no texture and may get no image URL.
	/// </summary>
	public void Init(GachaMasterViewModel master)
	{
		gachaMaster = master;
		if (bannerTexture != null && master.ImageUrl != null)
		{
			Singleton<AsyncImageDownload>.Instance.SetAsyncImage(master.ImageUrl, bannerTexture);
		}
	}
}
