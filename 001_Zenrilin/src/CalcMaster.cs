/*
 * Game calculation helpers: growth point cost, experience a fused character gives a base
 * character, and caps on displayed counters.
 */
using System;
using System.Linq;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;

public class CalcMaster
{
	
	public enum item_value_counter
	{
		CRYSTAL,
		GROW,
		NOTHING,
		
	}
	
	private const int GROW_POINT = 100;
	
	public CalcMaster ()
	{
	}
	
	public int GetSubGrowthPoint()
	{
		return GROW_POINT;
	}

	public int GetCalcGrowPoint(int base_chara_lv ,int point)
	{
		// Example: level 5 with point 20 gives 100.
		return base_chara_lv * point;
	}
	
	public long GetAddExpPoint(Zenrilin.Core.ViewModel.Master.CharacterMasterViewModel base_chara, Zenrilin.Core.ViewModel.User.UserEquipCharacterViewModel equipChara, CharacterMasterViewModel charaMaster)
	{
		// charaMasterがnullの場合は所持キャラのIDからマスタを引く
		if (charaMaster == null)
		{
			// If no master row matches, charaMaster stays null and the next line throws.
			charaMaster = Singleton<SystemManager>.Instance.masterData.CharacterMaster.FirstOrDefault(x => x.CharacterId == equipChara.CharacterId);
		}
		// Example: FusionBaseValue 30 at level 7 gives 210. The same character doubles this to
		// 420, and the same element raises it to 315. Halves round away from zero, so 22.5 becomes
		// 23.
		double grow_point = charaMaster.FusionBaseValue * equipChara.Level;
		float hiritu = 1;
		if(charaMaster.CharacterId == base_chara.CharacterId)
		{
			hiritu = 2.0f;
		}else if(charaMaster.Element == base_chara.Element){
			hiritu = 1.5f;
		}
		return (long)Math.Round(grow_point * hiritu,MidpointRounding.AwayFromZero);
	}
	

	/// <summary>
	/// Caps GROW at 99999999 and CRYSTAL at 99999. NOTHING passes through unchanged, and there is
	/// no lower bound.
	/// </summary>
	public int OverCounter(int count, item_value_counter value)
	{
		switch(value)
		{
		case item_value_counter.GROW:
		{
			if(count > 99999999)
			{
				return 99999999;
			}
			break;
		}

		case item_value_counter.CRYSTAL:
		{
			if(count > 99999)
			{
				return 99999;
			}
			break;
		}
		}
		return count;
	}

	public int OverCounter(long count, item_value_counter value)
	{
		switch(value)
		{
		case item_value_counter.GROW:
		{
			if(count > 99999999L)
			{
				return 99999999;
			}
			break;
		}
			
		case item_value_counter.CRYSTAL:
		{
			if(count > 99999L)
			{
				return 99999;
			}
			break;
		}
		}
		return (int)count;
	}


	
}
