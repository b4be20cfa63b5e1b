using System.Collections;using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Declares a scene controller that adds nothing to SceneController's inherited behavior.
/// </summary>
public class TemplateSceneController : SceneController
{

}
