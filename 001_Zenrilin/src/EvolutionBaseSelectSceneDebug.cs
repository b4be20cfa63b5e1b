/*
 * Pushes the evolution base select panel onto the debug scene's UI stack and initialises it, so
 * the flow can start without the normal menu path.
 */
using UnityEngine;

public class EvolutionBaseSelectSceneDebug : MonoBehaviour {
	public void EventStart() {
		EvolutionBaseSelectPanelManager core = Singleton<DebugScene>.Instance.sceneUI.Push<EvolutionBaseSelectPanelManager>("UI_Panel_EvolutionBaseSelect");
		core.Init();
	}
}
