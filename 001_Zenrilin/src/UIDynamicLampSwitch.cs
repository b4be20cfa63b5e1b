/*
 * Builds a row of pooled "off" lamps and moves a single "on" marker onto the chosen lamp. Init
 * must run before On, because On reads positions from the list that Init fills.
 */
using System.Collections.Generic;

using UnityEngine;


public class UIDynamicLampSwitch : MonoBehaviour
{
	[SerializeField]
	private GameObject onObject;

	[SerializeField]
	private UIGrid offObjectGrid;

	[SerializeField]
	private SimplePoolManager offObjectPool;

	[SerializeField]
	private ResizeUIObject frame;


	private List<GameObject> offObjects;

	public int dispIndex { get; private set; }


	public void Init(int num)
	{
		this.offObjects = new List<GameObject>();

		this.offObjectPool.UnSpawall();

		for (int i = 0; i < num; i++)
		{
			GameObject temp = this.offObjectPool.Spawn();

			temp.transform.localScale = Vector3.one;

			temp.transform.localPosition = Vector3.zero;

			// Numbers the lamps from one with four digits. For i = 0 the prefab name gets "0001"
			// appended.
			temp.name = this.offObjectPool.pooledPrefab.name + string.Format("{0:0000}", i + 1);

			this.offObjects.Add(temp);
		}

		this.offObjectGrid.Reposition();

		if (this.frame != null)
		{
			this.frame.Resize();
		}
	}

	public void On(int dispIndex)
	{
		this.dispIndex = dispIndex;

		// A dispIndex outside 0 to num-1 throws, because the List indexer is bounds-checked.
		this.onObject.transform.position = this.offObjects[dispIndex].transform.position;
	}
}
