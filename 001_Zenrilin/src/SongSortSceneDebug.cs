/*
 * Debug hook opening the sort panel at the saved sort type with no callback, so Sort only closes
 * it.
 */
using System.Security.Cryptography;
using SpicyPixel.Threading;
using JsonFx.Json;

public class SongSortSceneDebug : UnityEngine.MonoBehaviour {
	public void EventStart(){
		var panelManager = Singleton<DebugScene>.Instance.sceneUI.Push <SongSortPanelManager>("UI_Panel_SongSort", 1);
		panelManager.Init(Singleton<SystemManager>.Instance.SongSortType,null);
	}
}
