/*
 * Adds nothing to ExtendedMonoBehaviour; it only gives that base class a concrete subclass with no
 * members of its own.
 */
using UnityEngine;

public class CoroutineHelper : ExtendedMonoBehaviour {
}
