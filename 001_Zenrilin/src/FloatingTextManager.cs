/*
 * Pool manager for floating texts; Awake takes the UI camera from CameraManager before the base
 * pool setup runs.
 */
using UnityEngine;

public class FloatingTextManager : SimplePoolManager {

	public Camera worldCamera;
	public Camera UICamera;

	public override void Awake(){
		UICamera = CameraManager.Instance.UICamera;
		base.Awake ();
	}

	public GameObject SpawnFloatingText(string text, Vector3 position){
		FloatingText temp = Spawn().GetComponent< FloatingText >();
		temp.Set(text, position, this);
		return temp.gameObject;
	}
}
