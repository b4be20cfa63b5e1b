using System.Collections;
using UnityEngine;

/// <summary>
/// Lets a GameObject start a coroutine, which runs on the first MonoBehaviour the object has and
/// stops with it.
/// </summary>
public static class ExtensionMethodsForCoutines
{
    public static Coroutine StartCoroutine(this GameObject gameObject, IEnumerator routine)
    {
        return gameObject.GetComponent<MonoBehaviour>().StartCoroutine(routine);
    }
}
