/*
 * Pooled scroll view of friend rows: Init rebuilds one row per friend, sorts the rows by the
 * current sort setting and repositions them. Sort turns the chosen sort type into an ordered list
 * of tie-breaking keys and sorts the shared objects list with Comparison. It then picks the stat
 * the icons should show and renumbers the row names to match the new order. Comparison reads
 * sortTypes, so Sort must set that list before sorting.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenrilin.Core.ViewModel.User;

public abstract class ScrollViewFriendBase : PoolManagerScrollView<ButtonFriendBase>
{
	/// <summary>
	/// Returns the pooled list itself, so sorting objects reorders friendButtons too.
	/// </summary>
	public List<ButtonFriendBase> friendButtons {get{return objects;}}

	public virtual void Init(UserFriendViewModel[] friends)
	{
		AllDelete();

		if(friends != null){
			foreach(UserFriendViewModel friend in friends)
			{
				// Adds one row per array element, in array order; a null array adds none, and
				// sorting then rearranges the rows.
				ButtonFriendBase friendButton = AddObject(null);
				friendButton.Init(friend);
			}
		}
		// Sort needs at least one row because it reads the first row's name, hence the length
		// check.
		if(friends != null && friends.Length > 0){
			Sort(Singleton<SystemManager>.Instance.FriendSortType);
		}
		ResetPostion();
	}

	private List<SortWindow.SortType> sortTypes;
	/// <summary>
	/// Chosen by Sort and applied to the icons by subclasses; it keeps its last value when Init
	/// skips Sort.
	/// </summary>
	protected CharacterIconBase.Param param;

	public void Sort(SortWindow.SortType type)
	{
		// Keys are listed in priority order, and later keys only break ties left by earlier ones:
		// Favorite, then LastPlay, then Rank, then BookNumber.
		sortTypes = new List<SortWindow.SortType>();
		switch(type){
		case SortWindow.SortType.Favorite:
			sortTypes.Add(SortWindow.SortType.Favorite);
			sortTypes.Add(SortWindow.SortType.LastPlay);
			sortTypes.Add(SortWindow.SortType.Rank);
			sortTypes.Add(SortWindow.SortType.BookNumber);
			objects.Sort(Comparison);
			param = CharacterIconBase.Param.Lv;
			break;
		case SortWindow.SortType.Registration:
			sortTypes.Add(SortWindow.SortType.Registration);
			sortTypes.Add(SortWindow.SortType.Rank);
			sortTypes.Add(SortWindow.SortType.BookNumber);
			objects.Sort(Comparison);
			param = CharacterIconBase.Param.Lv;
			break;
		case SortWindow.SortType.LastPlay:
			sortTypes.Add(SortWindow.SortType.LastPlay);
			sortTypes.Add(SortWindow.SortType.Rank);
			sortTypes.Add(SortWindow.SortType.BookNumber);
			objects.Sort(Comparison);
			param = CharacterIconBase.Param.Lv;
			break;
		case SortWindow.SortType.HP:
			sortTypes.Add(SortWindow.SortType.HP);
			sortTypes.Add(SortWindow.SortType.LastPlay);
			sortTypes.Add(SortWindow.SortType.Rank);
			sortTypes.Add(SortWindow.SortType.Registration);
			objects.Sort(Comparison);
			// HP, Attack and Defence sorts pick their own icon parameter; every other listed case
			// picks Lv.
			param = CharacterIconBase.Param.Hp;
			break;
		case SortWindow.SortType.Attack:
			sortTypes.Add(SortWindow.SortType.Attack);
			sortTypes.Add(SortWindow.SortType.LastPlay);
			sortTypes.Add(SortWindow.SortType.Rank);
			sortTypes.Add(SortWindow.SortType.Registration);
			objects.Sort(Comparison);
			param = CharacterIconBase.Param.Attack;
			break;
		case SortWindow.SortType.Defence:
			sortTypes.Add(SortWindow.SortType.Defence);
			sortTypes.Add(SortWindow.SortType.LastPlay);
			sortTypes.Add(SortWindow.SortType.Rank);
			sortTypes.Add(SortWindow.SortType.Registration);
			objects.Sort(Comparison);
			param = CharacterIconBase.Param.Heal;
			break;
		case SortWindow.SortType.Element:
			sortTypes.Add(SortWindow.SortType.Element);
			sortTypes.Add(SortWindow.SortType.LastPlay);
			sortTypes.Add(SortWindow.SortType.Rank);
			sortTypes.Add(SortWindow.SortType.Registration);
			objects.Sort(Comparison);
			param = CharacterIconBase.Param.Lv;
			break;
		case SortWindow.SortType.Type:
			sortTypes.Add(SortWindow.SortType.Type);
			sortTypes.Add(SortWindow.SortType.LastPlay);
			sortTypes.Add(SortWindow.SortType.Rank);
			sortTypes.Add(SortWindow.SortType.Registration);
			objects.Sort(Comparison);
			param = CharacterIconBase.Param.Lv;
			break;
		case SortWindow.SortType.Rank:
			sortTypes.Add(SortWindow.SortType.Rank);
			sortTypes.Add(SortWindow.SortType.LastPlay);
			sortTypes.Add(SortWindow.SortType.Registration);
			objects.Sort(Comparison);
			param = CharacterIconBase.Param.Lv;
			break;
		default:
			// An unlisted type leaves sortTypes empty and param unchanged, so the rows are not
			// reordered, though they are still renamed.
			Debug.LogError("Error CharacterListBase SortType None");
			break;
		}
		// Drops the last four characters of the first row's name and appends a four-digit 1-based
		// index, so the rows become base0001, base0002 and so on in sorted order.
		string nameBase = friendButtons[0].name.Remove(friendButtons[0].name.Length -4);
		for(int i = 0;i < objects.Count;i++){
			objects[i].name = nameBase + string.Format("{0:0000}" , i + 1);
		}
		ResetPostion();
	}

	private int Comparison(ButtonFriendBase a , ButtonFriendBase b)
	{
		int value = 0;
		// value is overwritten for each key; the first non-zero result wins, and zero means every
		// key tied.
		foreach(SortWindow.SortType sort in sortTypes){
			switch(sort){
			// Favourites come first; two favourites, or two non-favourites, tie.
			case SortWindow.SortType.Favorite:
				if(a.friend.IsFavorite)
					value = b.friend.IsFavorite ? 0 : -1;
				else
					value = b.friend.IsFavorite ? 1 : 0;
				break;
			case SortWindow.SortType.Registration:
				// Dates compare newest first: a later date for a gives -1, which places a before
				// b.
				if(a.friend.RegistrationDate == b.friend.RegistrationDate)
					value = 0;
				else
					value = a.friend.RegistrationDate >= b.friend.RegistrationDate ? -1 : 1;
				break;
			case SortWindow.SortType.LastPlay:
				if(a.friend.LastPlayDate == b.friend.LastPlayDate)
					value = 0;
				else
					value = a.friend.LastPlayDate >= b.friend.LastPlayDate ? -1 : 1;
				break;
			case SortWindow.SortType.GetTime:
				if(a.characterIcon.equipChara.Addtime == b.characterIcon.equipChara.Addtime)
					value = 0;
				else
					value = a.characterIcon.equipChara.Addtime >= b.characterIcon.equipChara.Addtime ? -1 : 1;
				break;
			case SortWindow.SortType.Rank:
				// b minus a sorts descending: ranks 10 for a and 25 for b give 15, which places b
				// first. Element, Type and BookNumber use a minus b and sort ascending.
				value = b.friend.UserRank - a.friend.UserRank;
				break;
			case SortWindow.SortType.HP:
				value = b.characterIcon.equipChara.Hp - a.characterIcon.equipChara.Hp;
				break;
			case SortWindow.SortType.Attack:
				value = b.characterIcon.equipChara.Attack - a.characterIcon.equipChara.Attack;
				break;
			case SortWindow.SortType.Defence:
				value = b.characterIcon.equipChara.Heal - a.characterIcon.equipChara.Heal;
				break;
			case SortWindow.SortType.Lv:
				value = b.characterIcon.equipChara.Level - a.characterIcon.equipChara.Level;
				break;
			case SortWindow.SortType.Cost:
				value = b.characterIcon.charaMaster.Cost - a.characterIcon.charaMaster.Cost;
				break;
			case SortWindow.SortType.RarityHi:
				value = b.characterIcon.charaMaster.Rarity - a.characterIcon.charaMaster.Rarity;
				break;
			case SortWindow.SortType.Element:
				value = a.characterIcon.charaMaster.Element - b.characterIcon.charaMaster.Element;
				break;
			case SortWindow.SortType.Type:
				value = a.characterIcon.charaMaster.JobType1 - b.characterIcon.charaMaster.JobType1;
				break;
			case SortWindow.SortType.BookNumber:
				value = a.characterIcon.charaMaster.BookNumber - b.characterIcon.charaMaster.BookNumber;
				break;
			}
			if(value != 0)return value;
		}
		return value;
	}
}
