/*
 * Applies one passive skill by scaling the hp, atk and heal stats of each EntityData in
 * BattleSystemManager.CharacterDatas in place. SetPassiveSkill fetches the skill data, logs it and
 * picks a formula method by id_formula. An id with no matching case changes nothing. Each formula
 * multiplies a stat by value/100, and some multiply a second stat by element/100, truncating the
 * result to int. Some formulas apply to every character, some only to characters whose jobType1 or
 * jobType2 matches jobType, and some only to characters whose element matches. Because stats are
 * overwritten, a second call scales them again.
 */
using UnityEngine;

public class PassiveSkillManager : Singleton<PassiveSkillManager>
{
	/// <summary>
	/// Set only by SetPassiveSkill. Every formula method reads it, so they must not run before that
	/// call.
	/// </summary>
	private PassiveSkillData _passiveSkillData;
	
	public void SetPassiveSkill()
	{
		_passiveSkillData = Singleton<BattleSystemManager>.Instance.GetPassivSkillData();
		// The log dereferences the data, so GetPassivSkillData has to return a non-null object.
		Debug.Log("<color=green>passiv skill formula:" + _passiveSkillData.id_formula + "</color>jobType" + _passiveSkillData.jobType + "value:" + _passiveSkillData.value);
		
		// Ids 33019 and 33022 reuse f33008. Ids such as 33020 and 33021 have no case and leave the
		// stats untouched.
		switch(_passiveSkillData.id_formula)
		{
		case 33001:
			f33001();
			break;
		case 33002:
			f33002();
			break;
		case 33003:
			f33003();
			break;
		case 33004:
			f33004();
			break;
		case 33005:
			f33005();
			break;
		case 33006:
			f33006();
			break;
		case 33007:
			f33007();
			break;
		case 33008:
			f33008();
			break;
		case 33009:
			f33009();
			break;		
		case 33010:
			f33010();
			break;
		case 33011:
			f33011();
			break;
		case 33012:
			f33012();
			break;
		case 33013:
			f33013();
			break;
		case 33014:
			f33014();
			break;
		case 33015:
			f33015();
			break;
		case 33016:
			f33016();
			break;
		case 33017:
			f33017();
			break;
		case 33018:
			f33018();
			break;
		case 33019:
			f33008();
			break;
		case 33022:
			f33008();
			break;		
			
		}
	}

	/// <summary>
	/// Scales hp for every character. For example, with value 150, hp 1200 becomes 1800. With value
	/// 33, hp 999 gives 329.67, which is truncated to 329.
	/// </summary>
	private void f33001()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			entityData.hp=(int)(entityData.hp *(_passiveSkillData.value / 100f));
		}
	}
	
	private void f33002()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			entityData.atk=(int)(entityData.atk *(_passiveSkillData.value / 100f));
		}
	}
	/// <summary>
	/// Scales heal for every character by value percent.
	/// </summary>
	private void f33003()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			entityData.heal=(int)(entityData.heal *(_passiveSkillData.value / 100f));
		}
	}
	/// <summary>
	/// Here element is used as a second percentage, for atk, rather than as a filter. For example,
	/// with value 110 and element 120, hp 1000 becomes 1100 and atk 500 becomes 600.
	/// </summary>
	private void f33004()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			entityData.hp=(int)(entityData.hp *(_passiveSkillData.value / 100f));
			entityData.atk=(int)(entityData.atk *(_passiveSkillData.element / 100f));
		}
	}
	private void f33005()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			entityData.hp=(int)(entityData.hp *(_passiveSkillData.value / 100f));
			entityData.heal=(int)(entityData.heal *(_passiveSkillData.element / 100f));
		}
	}
	private void f33006()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			entityData.atk=(int)(entityData.atk *(_passiveSkillData.value / 100f));
			entityData.heal=(int)(entityData.heal *(_passiveSkillData.element / 100f));
		}
	}
	/// <summary>
	/// A character is scaled once even if both of its job slots match jobType.
	/// </summary>
	private void f33007()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			if(entityData.jobType1==_passiveSkillData.jobType ||entityData.jobType2==_passiveSkillData.jobType)
			{
				entityData.hp=(int)(entityData.hp *(_passiveSkillData.value / 100f));
			}
		}
	}
	/// <summary>
	/// Here element is a filter: only characters whose element equals it get the hp scaling.
	/// </summary>
	private void f33008()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			if(entityData.element==_passiveSkillData.element)
			{
				entityData.hp=(int)(entityData.hp *(_passiveSkillData.value / 100f));
			}
		}
	}
	/// <summary>
	/// Scales atk by value percent for characters whose job matches.
	/// </summary>
	private void f33009()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			if(entityData.jobType1==_passiveSkillData.jobType ||entityData.jobType2==_passiveSkillData.jobType)
			{
				entityData.atk=(int)(entityData.atk *(_passiveSkillData.value / 100f));
			}
		}
	}
	private void f33010()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			if(entityData.element==_passiveSkillData.element)
			{
				entityData.atk=(int)(entityData.atk *(_passiveSkillData.value / 100f));
			}
		}
	}
	/// <summary>
	/// Scales heal by value percent for characters whose job matches.
	/// </summary>
	private void f33011()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			if(entityData.jobType1==_passiveSkillData.jobType ||entityData.jobType2==_passiveSkillData.jobType)
			{
				entityData.heal=(int)(entityData.heal *(_passiveSkillData.value / 100f));
			}
		}
	}
	private void f33012()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			if(entityData.element==_passiveSkillData.element)
			{
				entityData.heal=(int)(entityData.heal *(_passiveSkillData.value / 100f));
			}
		}
	}
	/// <summary>
	/// For characters whose job matches, element serves as the atk percentage, as in f33004.
	/// </summary>
	private void f33013()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			if(entityData.jobType1==_passiveSkillData.jobType ||entityData.jobType2==_passiveSkillData.jobType)
			{
				entityData.hp=(int)(entityData.hp *(_passiveSkillData.value / 100f));
				entityData.atk=(int)(entityData.atk *(_passiveSkillData.element / 100f));
			}
		}
	}
	/// <summary>
	/// Element is the filter here, so both hp and atk use value as their percentage.
	/// </summary>
	private void f33014()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			if(entityData.element==_passiveSkillData.element)
			{
				entityData.hp=(int)(entityData.hp *(_passiveSkillData.value / 100f));
				entityData.atk=(int)(entityData.atk *(_passiveSkillData.value / 100f));
			}
		}
	}
	/// <summary>
	/// For characters whose job matches, hp uses value and heal uses element as its percentage.
	/// </summary>
	private void f33015()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			if(entityData.jobType1==_passiveSkillData.jobType ||entityData.jobType2==_passiveSkillData.jobType)
			{
				entityData.hp=(int)(entityData.hp *(_passiveSkillData.value / 100f));
				entityData.heal=(int)(entityData.heal *(_passiveSkillData.element / 100f));
			}
		}
	}
	/// <summary>
	/// For characters whose element matches, hp and heal are both scaled by value.
	/// </summary>
	private void f33016()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			if(entityData.element==_passiveSkillData.element)
			{
				entityData.hp=(int)(entityData.hp *(_passiveSkillData.value / 100f));
				entityData.heal=(int)(entityData.heal *(_passiveSkillData.value / 100f));
			}
		}
	}
	/// <summary>
	/// For characters whose job matches, atk uses value and heal uses element as its percentage.
	/// </summary>
	private void f33017()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			if(entityData.jobType1==_passiveSkillData.jobType ||entityData.jobType2==_passiveSkillData.jobType)
			{
				entityData.atk=(int)(entityData.atk *(_passiveSkillData.value / 100f));
				entityData.heal=(int)(entityData.heal *(_passiveSkillData.element / 100f));
			}
		}
	}
	/// <summary>
	/// For characters whose element matches, atk and heal are both scaled by value.
	/// </summary>
	private void f33018()
	{
		foreach(EntityData entityData in Singleton<BattleSystemManager>.Instance.CharacterDatas)
		{
			if(entityData.element==_passiveSkillData.element)
			{
				entityData.atk=(int)(entityData.atk *(_passiveSkillData.value / 100f));
				entityData.heal=(int)(entityData.heal *(_passiveSkillData.value / 100f));
			}
		}
	}
}
