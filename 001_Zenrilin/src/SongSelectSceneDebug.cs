/*
 * Debug hook that pushes the song select panel and calls Init, which fills its list.
 */
using System.Security.Cryptography;
using SpicyPixel.Threading;
using JsonFx.Json;

public class SongSelectSceneDebug : UnityEngine.MonoBehaviour {
	public void EventStart(){
		var panelManager = Singleton<DebugScene>.Instance.sceneUI.Push <SongSelectPanelManager>("UI_Panel_SongSelect", 1);
		panelManager.Init ();
	}
}
