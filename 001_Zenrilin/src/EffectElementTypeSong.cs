/*
 * Tints every listed sprite with one color and turns its own GameObject on or off.
 */
using UnityEngine;

public class EffectElementTypeSong : MonoBehaviour{
	public UISprite[] objectToChangeColor;
	
	public void ChangeColor(Color c){
		foreach (var item in objectToChangeColor) {
			item.color = c;
		}
	}
	
	public void Show() {
		gameObject.SetActive(true);
	}
	
	public void Hide() {
		gameObject.SetActive(false);
	}

}
