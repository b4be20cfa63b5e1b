/*
 * Each frame after updates, copies the final render queue of a referenced NGUI sprite's draw call
 * onto this renderer's material, so the scrolling texture is drawn in that sprite's depth order.
 * It does nothing until the sprite has a draw call.
 */
using UnityEngine;

public class ScrollingTextureAndDepth : ScrollingTexture
{
    public UISprite refDepthSprite;

    void LateUpdate()
    {
        if(refDepthSprite.drawCall != null)
        {
            renderer.material.renderQueue = refDepthSprite.drawCall.finalRenderQueue;
        }
    }
}
