/*
 * Copies uvRange, which the Inspector limits to 0–1, into the _UvRange shader property of the
 * UITexture's base and dynamic draw-call materials every frame. Nothing happens while the material
 * or the draw call is missing, and Awake caches the UITexture.
 */
using UnityEngine;
public class UItextureUvRange : MonoBehaviour {

	[Range(0.0f, 1.0f)]
	public float uvRange;
	UITexture uitexture;

	[ExecuteInEditMode()]
	void Update(){
		ChangeUVRange ();
	}

	[ExecuteInEditMode()]
	public void ChangeUVRange(){
		if (uitexture.material != null && uitexture.drawCall != null) {
			uitexture.drawCall.baseMaterial.SetFloat ("_UvRange", uvRange);
			uitexture.drawCall.dynamicMaterial.SetFloat ("_UvRange", uvRange);
		}
	}
	void Awake(){
		uitexture = this.GetComponent <UITexture>();
	}
}
