using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps copies of pooledPrefab as children of this object. Spawn hands out a copy that is not in
/// use, or makes a new one; UnSpawn deactivates a copy so a later Spawn can reuse it.
/// </summary>
public class SimplePoolManager : MonoBehaviour
{
	public GameObject pooledPrefab;

	private List<GameObject> pooledObjects;

	public virtual void Awake()
	{
		pooledObjects = new List<GameObject>();
	}

	/// <summary>
	/// The copy comes back active, with the name and place it had when it was put back.
	/// </summary>
	public GameObject Spawn()
	{
		GameObject pooled = pooledObjects.Find(x => !x.activeSelf);
		if (pooled == null)
		{
			pooled = NGUITools.AddChild(gameObject, pooledPrefab);
			pooledObjects.Add(pooled);
		}
		pooled.SetActive(true);
		return pooled;
	}

	public void UnSpawn(GameObject pooled)
	{
		pooled.SetActive(false);
	}

	/// <summary>
	/// Puts every copy back at once.
	/// </summary>
	public void UnSpawall()
	{
		foreach (GameObject pooled in pooledObjects)
		{
			pooled.SetActive(false);
		}
	}
}
