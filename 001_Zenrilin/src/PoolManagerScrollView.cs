/*
 * Fills a scroll-view grid with items spawned from a pool and keeps them in a typed list in spawn
 * order. A subclass calls AllDelete to despawn everything and empty the list, calls AddObject once
 * per item, and then calls ResetPostion so the grid lays the items out and the scroll view goes
 * back to its start.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class PoolManagerScrollView<T> : ExtendedMonoBehaviour where T : MonoBehaviour {

	[SerializeField] protected UIScrollView scrollView;
	[SerializeField] protected UIGrid grid;
	[SerializeField] protected SpawnPool pool;

	[HideInInspector]
	public List<T> objects;

	protected virtual void Awake() {
			objects = new List<T>();
	}

	protected virtual void AllDelete() {
			var panel = scrollView.GetComponentInParent<UIPanel>();
	
			if(panel != null) {
				// Turns off static widgets on the enclosing panel before the contents are
				// despawned, so the panel does not keep treating its widgets as unchanging.
				panel.widgetsAreStatic = false;
			}
		
			PoolManager.Pools[pool.poolName].DespawnAll();
			objects.Clear();
	}

	protected virtual void ResetPostion() {
			grid.Reposition();
			scrollView.ResetPosition();
	}

	protected virtual T AddObject(string prefabName = null) {

		if (prefabName == null) {
			// If no name is given, the prefab of the first per-prefab option is spawned.
			prefabName = pool._perPrefabPoolOptions [0].prefab.name;
		}

		var trs = PoolManager.Pools[pool.poolName].Spawn(prefabName);
		trs.localScale = Vector3.one;
		// The name suffix is a four-digit, one-based count taken from the list size before the
		// add; for example, the third item gets 0003.
		trs.name = pool._perPrefabPoolOptions[0].prefab.name + string.Format("{0:0000}", objects.Count + 1);
		var component = trs.GetComponent<T>();

		objects.Add(component);

		return component;
	}

	protected virtual U AddObject<U>(string prefabName = null) where U : MonoBehaviour {
		var component = AddObject (prefabName);
		return component.GetComponent<U> ();
	}
}
