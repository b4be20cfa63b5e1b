/*
 * Fills a pooled scroll view with one BannerType for each banner whose PlaceType is 0 or 2.
 */
using System.Collections.Generic;


public class BannerList : PoolManagerScrollView<BannerType>
{

	public List<BannerType> bannerTypes{
		get{ return objects;}
	}


	public void Init(Zenrilin.Core.ViewModel.Banner.BannerViewModel[] banners)
	{
		AllDelete();
		
		// A null array adds nothing, but the position reset below still runs.
		if(banners!=null)
		{
			foreach(var bannder in banners)
			{
				if(bannder.PlaceType == 0 || bannder.PlaceType == 2)
					AddObject().Init(bannder);
			}
		}
		ResetPostion();
	}
}
