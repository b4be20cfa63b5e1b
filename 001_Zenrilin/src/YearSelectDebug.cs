/*
 * Pushes the age selection panel onto the debug scene's UI and runs its Init.
 */
using UnityEngine;

public class YearSelectDebug : MonoBehaviour {

	public void EventStart(){
		YearSelectPanelManager _year_select = Singleton <DebugScene>.Instance.sceneUI.Push<YearSelectPanelManager>( "UI_Panel_YearSelect",1);
		_year_select.Init();
	}
}
