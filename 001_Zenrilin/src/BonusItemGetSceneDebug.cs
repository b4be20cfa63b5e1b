/*
 * Debug entry point that opens the bonus item popup for the first panel of the first sheet and
 * logs when the popup closes.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Gacha;

public class BonusItemGetSceneDebug : MonoBehaviour
{
	public void EventStart()
	{
		var gacha = Singleton<SystemManager>.Instance.PanelGachaView.PanelGachaSheetViewModels[0].PanelGachaContentViewModels[0];
		var popup = Singleton<DebugScene>.Instance.sceneUI.Push<BonusItemGetPanelManagerUI>("UI_Panel_BonusItemGet");
		popup.Init(gacha, () => {
			Debug.Log ("BonusItemGetSceneDebugComplete");
		});
	}
}
