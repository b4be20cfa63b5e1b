/*
 * Fills the gacha list with pooled buttons for type 3 and 4 masters that have an image URL. It
 * also sets the fixed premium and normal buttons from the first type 2 and type 1 masters and the
 * points label, then resets the scroll position.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using System.Linq;

public class ScrollViewGachaList :PoolManagerScrollView<ButtonGachaList> {

	public ButtonGachaList premiumButton;
	public ButtonGachaList normalButton;

	public void Init(GachaMasterViewModel[] gachaMasters){

		// This clears the earlier pooled buttons so repeated Init calls do not pile them up.
		AllDelete ();

		var gachasButton=gachaMasters.Where (x => x.GachaType == 3||x.GachaType==4).ToArray();
		foreach (var item in gachasButton) {
			if (item.ImageUrl != null) {
				var gachaButton=AddObject ();
				gachaButton.Init (item);
			}
		}

		var gacha = gachaMasters.FirstOrDefault(x => x.GachaType == 2);
		// When a type is absent, its fixed button keeps whatever it showed before.
		if (gacha != null) {
			premiumButton.Init (gacha);
		}

		var gacha2 = gachaMasters.FirstOrDefault(x => x.GachaType == 1);
		if (gacha2 != null) {
			normalButton.Init (gacha2);
		}

		var label = normalButton.GetComponentInChildren<UILabel> ();
		label.text = string.Format ("所持P:{0}P", Singleton<SystemManager>.Instance.masterData.UserBase.GachaPoint);

		ResetPostion ();
	}
}
