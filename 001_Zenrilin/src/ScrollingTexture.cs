/*
 * Scrolls the material's main texture at the set speeds on each physics step, and resets the
 * offset to zero once X passes 100 or the object is disabled.
 */
using UnityEngine;

public class ScrollingTexture : MonoBehaviour
{
	public float scrollSpeedX = 0.9f;
	public float scrollSpeedY = 0.9f;

	void FixedUpdate() 
	{ 
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(renderer.material.mainTextureOffset.x + Time.deltaTime * scrollSpeedX, renderer.material.mainTextureOffset.y + Time.deltaTime * scrollSpeedY));
		if(renderer.material.mainTextureOffset.x > 100)
			renderer.material.mainTextureOffset = Vector3.zero;
	}
	
	void OnDisable()
	{
		renderer.material.mainTextureOffset = Vector3.zero;
	}
}
