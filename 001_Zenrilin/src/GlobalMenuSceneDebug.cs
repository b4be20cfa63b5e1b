/*
 * Shows the header, the footer with information off, and a title bar with no buttons.
 */
using UnityEngine;

public class GlobalMenuSceneDebug : MonoBehaviour {

	 public void EventStart () {
		var controller=Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController> ();

		controller.SetHeader ();
		controller.SetFooter ();
		controller.SetTitleBar ("Title");
	}
}
