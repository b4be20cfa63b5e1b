/*
 * Base animation for a floating text; EndAnimation hands the object back through
 * FloatingText.Destroy.
 */
using UnityEngine;

public class FTAnimation : MonoBehaviour {

	FloatingText myFloatingText;
	
	void Awake(){
		myFloatingText = GetComponent< FloatingText >();
	}
	
	public virtual void PlayAnimation(){
		
	}
	
	public virtual void EndAnimation(){
		myFloatingText.Destroy();
	}
	
	
}
