/*
 * Launches a drop projectile after storing its type and parameter. On arrival it credits
 * characters through AddDrop and milk through AddMilk, and does nothing for other drop types.
 */
using UnityEngine;

public class ProjectileDropEffect : ProjectileEffect
{
	private DropType _dropType;
	private int _param;

	public void LunchToPosition (Vector3 Endposition, DropType droptype, int param)
	{
		_dropType = droptype;
		_param = param;
		LunchToPosition (Endposition);
	}

	override protected void MoveToTargetComplete ()
	{
		if (_dropType == DropType.Character) {			
			Singleton<GameplayController>.Instance.AddDrop (_param);
		} else if (_dropType == DropType.Milk) {
			Singleton<GameplayController>.Instance.AddMilk (_param);
		}
	}
}
