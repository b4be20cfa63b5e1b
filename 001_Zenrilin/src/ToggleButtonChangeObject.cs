/*
 * Makes the buttons under one parent act as a radio group. Awake gathers every other instance
 * under the same parent and applies the serialized isCheck value. SetSelect, reached from OnClick,
 * checks this button and unchecks all the others.
 */
using System.Collections.Generic;

using UnityEngine;


public class ToggleButtonChangeObject : MonoBehaviour
{
	[SerializeField]
	private GameObject onObject;

	[SerializeField]
	private GameObject offObject;

	private List<ToggleButtonChangeObject> another;

	private BoxCollider boxCollider;

	public bool isCheck;


	protected virtual void Awake()
	{
		boxCollider = base.gameObject.GetComponent<BoxCollider>();

		another = new List<ToggleButtonChangeObject>();

		GameObject parentObj = base.transform.parent != null ? base.transform.parent.gameObject : null;

		if (parentObj != null)
		{
			// GetComponentsInChildren searches the whole hierarchy under the parent, so deeper
			// descendants join the group as well as direct siblings.
			ToggleButtonChangeObject[] components = parentObj.GetComponentsInChildren<ToggleButtonChangeObject>();

			var enumerator = components;

			foreach (ToggleButtonChangeObject component in enumerator)
			{
				if (component != this)
				{
					another.Add(component);
				}
			}

			Set(isCheck);
		}
		else
		{
			Debug.LogError("ToggleButtonChangeObject Not Found Parent");
		}
	}

	public virtual void Set(bool isCheck)
	{
		this.isCheck = isCheck;

		onObject.SetActive(isCheck);

		offObject.SetActive(!isCheck);

		// A checked button has its collider disabled, so it can't be clicked again until another
		// button is selected.
		boxCollider.enabled = !isCheck;
	}

	public virtual void SetSelect()
	{
		this.Set(true);

		foreach (ToggleButtonChangeObject each in this.another)
		{
			each.Set(false);
		}
	}

	private void OnClick()
	{
		Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

		SetSelect();
	}
}
