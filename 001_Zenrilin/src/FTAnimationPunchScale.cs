/*
 * Punches the object's scale by AddVector over time seconds, and iTween's onComplete then calls
 * EndAnimation on this object.
 */
using UnityEngine;

public class FTAnimationPunchScale : FTAnimation {

	public float time;
	public Vector3 AddVector;

	public override void PlayAnimation(){
		iTween.PunchScale(gameObject, 
		                  iTween.Hash("amount", AddVector,
		            		"time", time,
		            		"onComplete", "EndAnimation"
		            		)
						);
	} 
	
}
