/*
 * Puts a texture into a UITexture, with an optional local offset. A Texture2D goes in through a
 * new material. A Texture, or one loaded from a Resources path, becomes the widget's main texture.
 */
using UnityEngine;

public class UITextureSetter : MonoBehaviour {
	
	public UITexture uiTexture;
	
	private void Awake(){
		// Falls back to a UITexture on the same object when none is assigned.
		if(uiTexture==null) uiTexture = this.GetComponent<UITexture>();
	}
	
	public void SetTexture2D(Texture2D tex2d){
		SetTexture2D(tex2d, Vector2.zero);
	}
	
	public void SetTexture2D(Texture2D tex2d, Vector2 offset){
		// Every call builds a new material, with the texture set as _MainTex.
		Material material = new Material(Shader.Find("Unlit/Transparent Colored"));
		material.SetTexture("_MainTex", tex2d);
		uiTexture.material = material;
		// Takes x and y from the offset and keeps this object's own z.
		uiTexture.transform.localPosition = new Vector3(offset.x, offset.y, transform.localPosition.z);
		if(tex2d == null){
			Debug.LogWarning("tex2d is null");
			// When the texture is null, the widget size stays unchanged and this object is scaled
			// to 100 by 100, with a zero z scale.
			transform.localScale = new Vector3(100,100,0);
			return;
		}
		uiTexture.width = tex2d.width;
		uiTexture.height = tex2d.height;
	}
	
	public void SetTexture(string path){
		SetTexture(path, Vector2.zero);
	}
	public void SetTexture(string path, Vector2 offset){
		Texture tex = Resources.Load<Texture>(path);
		// A path that loads nothing clears the texture and leaves the position unchanged.
		if(tex==null){
			Debug.LogWarning("tex is null");
			uiTexture.mainTexture = null;
			return;
		};
		SetTexture(tex, offset);
	}
	
	public void SetTexture(Texture texture){
		SetTexture(texture, Vector2.zero);
	}
	
	public void SetTexture(Texture texture, Vector2 offset){
		transform.localPosition = new Vector3(offset.x, offset.y, transform.localPosition.z);
		uiTexture.mainTexture = texture;
		// Sizes the widget to the texture's pixel size.
		uiTexture.MakePixelPerfect();
	}

}
