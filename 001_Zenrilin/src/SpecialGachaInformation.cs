/*
 * Holds one gacha's master data and its downloaded feature images, and shows one image at a time
 * in the texture field. Init must run before SetInfoImage, since it creates the list the images
 * are added to. ChangeImage picks by the order the images were added; on an out-of-range index it
 * logs and keeps the current image.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Api;
using System.Collections.Generic;

public class SpecialGachaInformation : MonoBehaviour
{
	public Zenrilin.Core.ViewModel.Master.GachaMasterViewModel gachaMaster{get ; private set;}

	[SerializeField]
	private UITexture texture;
	
	List<UITexture> texture_list;

	public void Init(Zenrilin.Core.ViewModel.Master.GachaMasterViewModel gachaMaster)
	{
        texture_list = new List<UITexture>();

		this.gachaMaster = gachaMaster;
	}

	public void SetInfoImage(string url)
	{
		UITexture texture = new UITexture();
		Singleton<AsyncImageDownload>.Instance.SetAsyncImage(url,texture);
		texture_list.Add(texture);
	}

	public void ChangeImage(int idx)
	{
		if(texture_list.Count <= idx)
		{
			Debug.Log("Error ChangeImage Gacha " + gachaMaster.GachaId);

			return;
		}

		texture.mainTexture = texture_list[idx].mainTexture;
	}
}
