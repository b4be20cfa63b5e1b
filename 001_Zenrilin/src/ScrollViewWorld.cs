/*
 * Rebuilds the pooled world buttons, highest WorldId first, adding one only for worlds with a user
 * quest record and a master row. For example, worlds 1, 2 and 3 with records in 1 and 2 give
 * buttons for 2, then 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ScrollViewWorld : PoolManagerScrollView<ButtonWorld>
{
	public List<ButtonWorld> worldButtons { get { return objects; } }

	public void Init(QuestWorldMasterViewModel [] worlds)
	{
		AllDelete();

		foreach (var master in worlds.OrderByDescending(x => x.WorldId).ToArray())
		{
			Debug.Log ("check----------------------- " + master.WorldId);
			var world = Singleton<SystemManager>.Instance.masterData.UserQuest.FirstOrDefault (x => x.WorldId == master.WorldId);
			if (world == null)
				continue;
			
			var masterData = Singleton<SystemManager>.Instance.masterData.QuestWorldMaster.FirstOrDefault (x => x.WorldId == world.WorldId);
			
			if (masterData == null)
				continue;
			
			var button = AddObject();
			button.Init(masterData);
		}
		ResetPostion ();
		scrollView.GetComponent<UIScrollViewCancelDragIfFits> ().DragCheck ();
	}
}
