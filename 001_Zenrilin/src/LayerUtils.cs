using UnityEngine;

public static class LayerUtils
{
    /// <summary>
    /// Puts the object and every object below it, inactive ones too, on the layer.
    /// </summary>
    public static void SetLayerOnAllRecursive(GameObject gameObject, int layer)
    {
        gameObject.layer = layer;
        foreach (Transform child in gameObject.transform)
        {
            SetLayerOnAllRecursive(child.gameObject, layer);
        }
    }
}
