/*
 * Debug entry point that saves the live gacha view as the backup, then opens the bonus sheet
 * screen for the first gacha master of type 4.
 */
using System.Linq;
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.Gacha;
	
public class BonusSheetSceneDebug : MonoBehaviour
{
	public void EventStart()
	{
		Singleton<SystemManager>.Instance.BackUpPanelGachaView = Singleton<SystemManager>.Instance.PanelGachaView;
		var gachaMaster = Singleton<SystemManager>.Instance.masterData.GachaMaster.First(x => x.GachaType == 4);
		var popup = Singleton<DebugScene>.Instance.sceneUI.Push<BonusSheetPanelManagerUI>("UI_Panel_BonusSheet");
		popup.Init(gachaMaster);
	}
}
