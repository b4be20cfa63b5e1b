using UnityEngine;
using System;

/// <summary>
/// Disposable Game Object.
/// </summary>
public class DisposableGameObject : MonoBehaviour , IDisposable
{

    public void Dispose()
    {
        // Destroys at once rather than at the end of the frame, so the object is gone when Dispose
        // returns.
        DestroyImmediate(this.gameObject);
    }
}
