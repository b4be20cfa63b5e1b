/*
 * Moves the object by AddVector from its current position over time seconds, then calls
 * EndAnimation when iTween completes.
 */
using UnityEngine;

public class FTAnimationTranslate : FTAnimation {
	
	public float time;
	public Vector3 AddVector;
	
	public override void PlayAnimation(){
		iTween.MoveTo(gameObject, 
						iTween.Hash("position", transform.position + AddVector,
		            		"time", time,
            				"onComplete", "EndAnimation"
		            		)
						);
	} 

}
