// Stand-in for PathologicalGames' SpawnPool and PrefabPool: spawning reuses a despawned instance of the prefab or instantiates a copy under the pool; despawning deactivates and keeps it.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

		readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

		/// <summary>Registers the pool under poolName (the object's name when that is empty) and creates the pools of the prefabs set on it.</summary>
		void Awake()
		{
			if (string.IsNullOrEmpty(poolName))
				poolName = gameObject.name;
			PoolManager.Pools[poolName] = this;
			foreach (PrefabPool prefabPool in _perPrefabPoolOptions)
				CreatePrefabPool(prefabPool);
		}

		void OnDestroy()
		{
			SpawnPool registered;
			if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this)
				PoolManager.Pools.Remove(poolName);
		}

		/// <summary>Adds the prefab's pool and makes its preloadAmount of despawned instances.</summary>
		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (prefabPools.Contains(prefabPool))
				return;
			prefabPool.spawnPool = this;
			prefabPools.Add(prefabPool);
			while (prefabPool.despawned.Count < prefabPool.preloadAmount)
				prefabPool.despawned.Add(prefabPool.NewInstance());
		}

		public Transform Spawn(string prefabName)
		{
			return Spawn(prefabName, Vector3.zero, Quaternion.identity);
		}

		/// <summary>An instance of the prefab of that name, active and placed; null (logged) when no pool has that prefab.</summary>
		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			PrefabPool prefabPool = prefabPools.Find(p => p.prefab.name == prefabName);
			if (prefabPool == null)
			{
				Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName);
				return null;
			}
			Transform instance;
			if (prefabPool.despawned.Count > 0)
			{
				instance = prefabPool.despawned[0];
				prefabPool.despawned.RemoveAt(0);
			}
			else
			{
				instance = prefabPool.NewInstance();
			}
			prefabPool.spawned.Add(instance);
			instance.position = pos;
			instance.rotation = rot;
			instance.gameObject.SetActive(true);
			return instance;
		}

		public void Despawn(Transform instance)
		{
			foreach (PrefabPool prefabPool in prefabPools)
			{
				if (prefabPool.spawned.Remove(instance))
				{
					instance.gameObject.SetActive(false);
					prefabPool.despawned.Add(instance);
					return;
				}
			}
		}

		public void DespawnAll()
		{
			foreach (PrefabPool prefabPool in prefabPools)
			{
				foreach (Transform instance in prefabPool.spawned)
				{
					instance.gameObject.SetActive(false);
					prefabPool.despawned.Add(instance);
				}
				prefabPool.spawned.Clear();
			}
		}
	}

	[System.Serializable]
	public class PrefabPool
	{
		public Transform prefab;
		public int preloadAmount;
		public bool limitInstances;
		public int limitAmount;
		public bool cullDespawned;
		public int cullAbove;
		public int cullDelay;
		public int cullMaxPerPass;

		internal SpawnPool spawnPool;
		internal readonly List<Transform> spawned = new List<Transform>();
		internal readonly List<Transform> despawned = new List<Transform>();

		public PrefabPool()
		{
		}

		public PrefabPool(Transform prefab)
		{
			this.prefab = prefab;
		}

		/// <summary>A despawned copy of the prefab under the pool.</summary>
		internal Transform NewInstance()
		{
			GameObject instance = (GameObject)Object.Instantiate(prefab.gameObject);
			instance.SetActive(false);
			instance.transform.parent = spawnPool.transform;
			return instance.transform;
		}
	}
}
