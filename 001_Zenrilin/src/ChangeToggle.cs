/*
 * Pair of buttons that stands for an on/off state: Enable and Disable each show one button and
 * hide the other, and IsEnable reads the state back from the enable button.
 */
using UnityEngine;

public class ChangeToggle : MonoBehaviour {

	public UIButton enableButton;
	public UIButton disableButton;

	/**
	 * @param isEnable true:Enable false:Disable
	 */
	public void Init(bool isEnable){
		if(isEnable){
			Enable();
		}else{
			Disable();
		}
	}

	public void Enable(){
		Debug.Log("enable");

		enableButton.gameObject.SetActive(true);
		disableButton.gameObject.SetActive(false);
	}

	public void Disable(){
		Debug.Log("disable");

		enableButton.gameObject.SetActive(false);
		disableButton.gameObject.SetActive(true);
	}

	public bool IsEnable(){
		// Uses activeSelf, so the result stays true even when a parent object is hidden.
		return enableButton.gameObject.activeSelf;
	}
}
