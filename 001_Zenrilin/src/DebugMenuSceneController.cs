/*
 * Empty SceneController subclass for the debug menu scene; all behaviour is inherited.
 */
using UnityEngine;

public class DebugMenuSceneController : SceneController {
}
