/*
 * Shows a pooled text label at a given position and hands it back to its FloatingTextManager
 * afterwards. Set stores the owning manager, resets the scale, writes the text, places the object,
 * schedules Destroy after _timeLife seconds and then starts the animation chosen by animationType.
 * Destroy calls the manager's UnSpawn, so Set must run before the timer or an animation can end
 * the object.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour {

	public float _timeLife = 1f;
	public UILabel uiLabel;
	public FTPositionType fTPositionType = FTPositionType.FromWorldPositionToUi;

	public FTAnim animationType;
	FloatingTextManager _myFloatingTextManager;

	FTAnimation _myAnimation;

	/// <summary>
	/// The lifetime must be stored before the shorter overload runs, because that overload reads
	/// _timeLife when it schedules Destroy.
	/// </summary>
	public void Set(string text, Vector3 position, FloatingTextManager myFloatingTextManager, float myTimeLife){
		_timeLife = myTimeLife;
		Set (text, position, myFloatingTextManager);
	}

	public void Set(string text, Vector3 position, FloatingTextManager myFloatingTextManager){
		_myFloatingTextManager = myFloatingTextManager;

		transform.localScale = Vector3.one;

		uiLabel.text = text;

		Vector3 positionToSet;
		if (fTPositionType == FTPositionType.FromWorldPositionToUi){
			// The world point goes through the world camera into screen space, and the UI camera
			// maps it back into the UI's space.
			Vector3 pos = _myFloatingTextManager.worldCamera.WorldToScreenPoint( position );
			pos.z = 0;
			positionToSet = _myFloatingTextManager.UICamera.camera.ScreenToWorldPoint( pos );
		}else{
			positionToSet = position;
		}

		transform.position = positionToSet;

		Invoke("Destroy", _timeLife);

		Animation();
	}

	void ChangeAlpha(){
		uiLabel.color = new Color( uiLabel.color.r, 
		                           uiLabel.color.g, 
		                           uiLabel.color.b, 
		                           uiLabel.color.a - 0.02f );

		                           
	}

	void Animation(){
		// Stops any running iTween on this object first, so a tween from the object's previous use
		// does not carry on.
		iTween.Stop(gameObject);
		switch(animationType){
		case FTAnim.UseEditorTween:
			GetComponent< UIPlayTween >().Play(true);
			break;
		case FTAnim.UseFTanimation:
			PlayFTAimation();
			break;
		default:
			GetComponent< UIPlayTween >().Play(true);
			break;
		}
	}

	void PlayFTAimation(){
		// Looks up the FTAnimation component once and keeps it for later reuses of this object.
		if(_myAnimation == null){
			_myAnimation = GetComponent< FTAnimation >();	
		}
		
		_myAnimation.PlayAnimation();
	}

	void OnCompleteAnimation(){
		Destroy();
	}

	public void Destroy(){
		_myFloatingTextManager.UnSpawn(gameObject);
	}
}
