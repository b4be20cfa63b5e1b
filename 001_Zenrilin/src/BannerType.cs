/*
 * Shows one banner: Init stores it and hands its image URL and texture to the AsyncImageDownload
 * singleton, and GoforWord later passes the stored banner back to that singleton.
 */
using UnityEngine;


public class BannerType : ExtendedMonoBehaviour
{

	public Zenrilin.Core.ViewModel.Banner.BannerViewModel getbanner;
	[SerializeField]
	private UITexture downloadTexture;
	public bool pressed{
		get;
		private set;
	}
	
	public void Init(Zenrilin.Core.ViewModel.Banner.BannerViewModel banner)
	{
		getbanner = banner;
		Singleton<AsyncImageDownload>.Instance.SetAsyncImage(getbanner.ImageUrl, downloadTexture);
	}

	/// <summary>
	/// Records the latest press state reported for this object.
	/// </summary>
	void OnPress(bool pressed)
	{
		this.pressed = pressed;
	}

	/// <summary>
	/// Relies on getbanner, which Init sets.
	/// </summary>
	public void GoforWord()
	{
		Singleton<AsyncImageDownload>.Instance.GoForWard(getbanner);
	}
}
