/*
 * Movie test scene controller that adds nothing beyond its base class.
 */
using SpicyPixel.Threading;
using UnityEngine;

public class MovieTestSceneController : SceneController
{
	public MovieTestSceneController () {}
}
