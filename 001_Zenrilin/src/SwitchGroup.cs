/*
 * Shows and hides numbered groups of GameObjects and raises each group's Enable or Disable
 * messages when its active state changes. Start applies every group's serialized isActive and
 * sends its Start messages. The public methods pick groups by number, and all of them go through
 * the protected SetActive(ObjectGroup, bool). Numbers need not be unique, so every group with a
 * matching number is affected. Groups can be added or removed at runtime, and objects can be added
 * to or removed from groups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class SwitchGroup : MonoBehaviour
{

	public List<ObjectGroup> groupList;

	protected virtual void Start ()
	{
		foreach (ObjectGroup group in groupList) {
			SetActive (group, group.isActive);
			// The Start messages follow activation; because the stored flag does not change here,
			// no Enable or Disable message is sent.
			group.onEvent.Exec (this, CustomDelegateMessage.EventType.Start);
		}
	}

	public virtual void SwitchActive (int activeNumber)
	{
		foreach (ObjectGroup group in groupList) {
			// This is exclusive: with groups 0, 1 and 2 and activeNumber 1, only group 1 stays
			// active and the others are turned off.
			SetActive (group, group.number == activeNumber);
		}
	}

	public virtual void SwitchActive (int[] activeNumbers)
	{
		foreach (ObjectGroup group in groupList) {
			SetActive (group, activeNumbers.Contains (group.number));
		}
	}

	public virtual void SetActive (int activeNumber, bool isActive)
	{
		foreach (ObjectGroup group in groupList) {
			if (group.number == activeNumber) {
				SetActive (group, isActive);
			}
		}
	}

	public virtual void SetActive (int[] activeNumbers, bool isActive)
	{
		foreach (ObjectGroup group in groupList) {
			foreach (var active in activeNumbers) {
				if (group.number == active) {
					SetActive (group, isActive);
				}
			}
		}
	}

	public virtual void  SetAllActive (bool isActive)
	{
		foreach (ObjectGroup group in groupList) {
			SetActive (group, isActive);
		}
	}

	protected virtual void SetActive (ObjectGroup group, bool isActive)
	{
		bool prevIsActive = group.isActive;

		// The objects are always set, even when the state is unchanged, but messages fire only
		// when the stored flag changes.
		foreach (GameObject obj in group.objects) {
			obj.SetActive (isActive);
		}

		group.isActive = isActive;

		if (prevIsActive != isActive) {
			if (isActive) {
				group.onEvent.Exec (this, CustomDelegateMessage.EventType.Enable);
			} else {
				group.onEvent.Exec (this, CustomDelegateMessage.EventType.Disable);
			}
		}
	}

	public virtual void AddGroup (GameObject[] addObjects, int addNumber)
	{
		// The new group starts with isActive false, and its objects are neither activated nor
		// deactivated here.
		ObjectGroup addGroup = new ObjectGroup () {
			objects = new List<GameObject> (addObjects),
			number = addNumber
		};

		groupList.Add (addGroup);
	}

	public virtual void AddGroupInObject (GameObject[] addObjects, int addNumber)
	{
		var findGroup = groupList.Where (x => x.number == addNumber).ToList ();

		// An unknown number is ignored without a warning, and an object already in the group is
		// not added a second time.
		if (findGroup.Count > 0) {
			foreach (ObjectGroup group in findGroup) {
				foreach (GameObject obj in addObjects) {
					if (group.objects.Contains (obj) == false) {
						group.objects.Add (obj);
					}
				}
			}
		}
	}

	public virtual void RemoveGroup (int subNumber)
	{
		var findGroup = groupList.Where (x => x.number == subNumber).ToList ();

		if (findGroup.Count > 0) {
			foreach (ObjectGroup group in findGroup) {
				groupList.Remove (group);
			}
		} else {
			Debug.LogWarning ("SubGroup:There are no designated objects.");
		}
	}

	public virtual void RemoveGroupInObject (GameObject[] subObjects, int subNumber)
	{
		var findGroup = groupList.Where (x => x.number == subNumber).ToList ();

		if (findGroup.Count > 0) {
			foreach (ObjectGroup group in findGroup) {
				foreach (GameObject obj in subObjects) {

					if (group.objects.Contains (obj)) {
						group.objects.Remove (obj);
					}
				}
			}
		} else {
			Debug.LogWarning ("SubGroup:There are no designated objects.");
		}
	}

	public virtual List<GameObject> GetAllObjects ()
	{
		// Collects each object once, in group order, even when several groups share it.
		List<GameObject> ret = new List<GameObject> ();
		foreach (ObjectGroup group in groupList) {
			foreach (GameObject obj in group.objects) {

				if (ret.Contains (obj) == false) {
					ret.Add (obj);
				}
			}
		}

		return ret;
	}

	[Serializable]
	public
	class ObjectGroup
	{
		public List<GameObject> objects;
		public int number;
		public bool isActive;
		[HideInInspector]
		public CustomDelegate onEvent;
	}
}
