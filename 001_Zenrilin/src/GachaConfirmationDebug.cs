/*
 * Debug entry that pushes the gacha confirmation panel onto the debug scene's UI with a fixed cost
 * of 100 gacha points per draw, the user's current points and Normal mode; confirming only writes
 * a log line.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.Api;

public class GachaConfirmationDebug : MonoBehaviour 
{
	public void EventStart()
	{
		var _gachaConfirmation = Singleton<DebugScene>.Instance.sceneUI.Push<GachaConfirmationPanelManager>("UI_Panel_GachaConfirmation", MoveType.Left);
        _gachaConfirmation.Init(string.Format("[ffff00]1回{0}ガチャP[ffffff]で\nノーマルガチャに挑戦できます", 100),
                                string.Format(GachaIndexPanelManager.TextGacha_Point, Singleton<SystemManager>.Instance.masterData.UserBase.GachaPoint),
                                "ガチャ",
                                false,
                                100, 1, 1, GachaIndexPanelManager.Mode.Normal, () => {
            Debug.Log("debug gacha");
        });
    }
}
