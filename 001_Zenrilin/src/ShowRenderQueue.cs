/*
 * Each frame, copies into renderQueue the render queue this object is drawn with. It checks a
 * UISprite first, then a UITexture, then a ParticleSystem, and finally the object's own renderer.
 * For the sprite and the texture, the value is their draw call's finalRenderQueue.
 */
using UnityEngine;

/// <summary>
/// Widget等を含む描画順のデバッグ用に、描画キューの値を表示する。
/// </summary>
public class ShowRenderQueue : MonoBehaviour
{
	public int renderQueue;

	private UISprite	sprite;
	private UITexture	uitexture;
	private ParticleSystem psystem;
	// Use this for initialization
	void Awake( )
	{
		sprite		= GetComponent<UISprite>();
		uitexture	= GetComponent<UITexture>();
		psystem		= GetComponent<ParticleSystem>();
	}
	void Start( )
	{
	}

	// Update is called once per frame
	[ExecuteInEditMode]
	void Update()
	{
		if ( sprite != null ){
			renderQueue = sprite.drawCall.finalRenderQueue;
		}else if( uitexture != null ){
			renderQueue = uitexture.drawCall.finalRenderQueue;
		}else if( psystem != null ){
			renderQueue = psystem.renderer.material.renderQueue;
		}else{
			renderQueue	= this.renderer.material.renderQueue;
		}
	}
}
