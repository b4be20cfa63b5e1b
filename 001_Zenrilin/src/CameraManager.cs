using UnityEngine;
using DG.Tweening;

public class CameraManager : Singleton<CameraManager> {
	public Camera[] orthoGraphicCameras;
	public Camera deckCamera;
	public Camera enemiesCamera;
	public Camera songEffectCamera;
	public delegate void ZoomEvent();
	float depthTOP;
	float depthBACK;
	public event ZoomEvent OnZoomStart;
	public event ZoomEvent OnZoomEnd;

	#region ZoomVars
	public float maxYpositionCamera ;

	public float minZoom;
	public float maxZoom;
	float _zoom = 7f;
	public float zoomTime = 0.5f;
	public Ease easetypeZoom;


	/// <summary>
	/// Setting zoom immediately resizes all ortho cameras and moves the camera on Y.
	/// </summary>
	public float zoom
	{
		get
		{
			return _zoom;
		}
		set
		{
			_zoom = value;
			ZoomOrthoCamera();
		}
	}

	[HideInInspector]
	public Camera UICamera;

	public void Awake()
	{
		// Needs an object tagged BottomUICamera in the scene at Awake.
		UICamera = GameObject.FindWithTag("BottomUICamera").camera;
		// The starting depths of the enemy and deck cameras define the top and back levels that
		// SwitchGroupCameraDepth swaps.
		depthTOP = enemiesCamera.depth;
		depthBACK = deckCamera.depth;
	}

	public void SwitchGroupCameraDepth(Camera topCamera)
	{
		if(topCamera == deckCamera)
		{
			deckCamera.depth = depthTOP;
			enemiesCamera.depth = depthBACK;
		}
		else
		{
			deckCamera.depth = depthBACK;
			enemiesCamera.depth = depthTOP;
		}
	}

	public void ZoomOrthoCamera()
	{
		foreach (Camera _camera in orthoGraphicCameras)
		{
			_camera.orthographicSize = zoom;
		}

		transform.position = new Vector3(transform.position.x, ClaculateYPosition(),transform.position.z);
	}

	float ClaculateYPosition()
	{
		// Percent from minZoom to maxZoom, for example min 5, max 9, zoom 7 gives 50, so Y is half
		// of maxYpositionCamera; equal min and max divide by zero.
		float actualPercentZoom = ((minZoom - zoom) * 100) / (minZoom- maxZoom);
		return Mathf.Lerp(0 , maxYpositionCamera, actualPercentZoom / 100);
	}

	public void ZoomOut()
	{
		if (OnZoomStart != null)
		{
			OnZoomStart ();
		}
		
		// Starts from the current _zoom, so a zoom cut off halfway continues smoothly.
		DOTween.To(x => zoom = x, _zoom, maxZoom, zoomTime).SetEase (easetypeZoom).OnComplete (OnZoomComplete);
	}

	public void ZoomIn()
	{
		if (OnZoomStart != null)
		{
			OnZoomStart ();
		}
		DOTween.To(x => zoom = x, _zoom , minZoom, zoomTime).SetEase (easetypeZoom).OnComplete (OnZoomComplete);
	}

	void OnZoomComplete()
	{
		if (OnZoomEnd != null)
		{
			OnZoomEnd ();
		}
	}
	#endregion

	#region CameraShake
	public void CameraShake(float XForce , float yForce , float time)
	{iTween.PunchPosition(gameObject, iTween.Hash("x",XForce ,"y", yForce, "time", time));}
	#endregion


	public void MoveCameraOnYAnim()
	{
		transform.DOMoveY(maxYpositionCamera, 0.2f);
	}
	#region Position conversion functions
	/// <summary>
	/// Modification of NGUI-ToWorld calculation used to gain the correct position across all various aspect ratios as well as its location on the screen. This depends on the left field of the UI_Camera being set to 0, the right being a number > 0, and the UI root scaling being set to fit height. This may not work for all configurations.
	/// </summary>
	/// <param name="position"></param>
	/// <returns></returns>
	public Vector3 NguitoWorldPosition(Vector3 position)
	{
		// Converts UI world position to screen and then to the deck camera's world space.
		Vector3 screenCoordinate = UICamera.WorldToScreenPoint(position);
		screenCoordinate = deckCamera.ScreenToWorldPoint(screenCoordinate);
		return screenCoordinate;
	}
	#endregion
}
