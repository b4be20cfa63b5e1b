/*
 * Stores the camera's depth at Awake so ResetDepth can restore it after ChangeDepth.
 */
using UnityEngine;

public class InGameUICamera : Singleton<InGameUICamera> {
	Camera camera;
	float _startDepth;

	void Awake ()
	{
		camera = GetComponent<Camera> ();
		_startDepth = camera.depth;
	}

	public void ChangeDepth (float nDepth)
	{
		camera.depth = nDepth;
	}

	public void ResetDepth ()
	{
		camera.depth = _startDepth;
	}

}
