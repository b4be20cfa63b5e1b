/*
 * Pooled scroll list of ButtonGuest rows. Init clears the pool, builds one row per guest using the
 * global sort type and the selected stage's master, then sorts and resets the scroll position.
 * Sort fills sortTypes with an ordered key list and sorts the pooled rows with Comparison, which
 * walks those keys until one gives a non-zero result. After sorting, rows are renamed with a
 * four-digit 1-based index so their names follow the display order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenrilin.Core.ViewModel;
using Zenrilin.Core.ViewModel.Quest;
using Zenrilin.Core.ViewModel.User;

public class ScrollViewGuest : PoolManagerScrollView<ButtonGuest>
{
	public List<ButtonGuest> guestButtons
	{
		get { return objects; }
	}

	/// <summary>
	/// Guests from the last Init; while this is null, Sort reorders nothing.
	/// </summary>
	QuestGuestUserViewModel[] originGuests;

	/// <summary>
	/// Key list written by Sort and read by Comparison; it must be set before objects.Sort runs.
	/// </summary>
	List<SortWindow.SortType> sortTypes;

	public void Init(QuestGuestUserViewModel[] guests)
	{
		// Stage master chosen by the selected stage's id; First throws if none matches.
		QuestStageMasterViewModel stageMaster = Singleton<SystemManager>.Instance.masterData.QuestStageMaster.First(x => x.StageId == Singleton<SystemManager>.Instance.selectStage.StageId);
		originGuests = guests;
		AllDelete();

		foreach (var data in guests)
		{
			var g = AddObject();
			// Each row gets the same sort type, so its label shows the matching stat.
			g.Init(data, Singleton<SystemManager>.Instance.GuestSortType, stageMaster);
		}

		Sort(Singleton<SystemManager>.Instance.GuestSortType);

		ResetPostion();

		this.scrollView.GetComponent<UIScrollViewCancelDragIfFits>().DragCheck();
	}

	public QuestGuestUserViewModel[] Sort(SortWindow.SortType type)
	{
		QuestGuestUserViewModel[] sortGuest = null;

		sortTypes = new List<SortWindow.SortType>();

		if (originGuests != null)
		{
			// Each case puts the chosen key first, then last play, rank and registration as tie
			// breakers; the LastPlay and Rank cases leave out their own key from the tail.
			switch (type)
			{
				case SortWindow.SortType.LastPlay:
					sortTypes.Add(SortWindow.SortType.LastPlay);
					sortTypes.Add(SortWindow.SortType.Rank);
					// Comparison has no case for Registration, so this key leaves the result at 0.
					sortTypes.Add(SortWindow.SortType.Registration);
					objects.Sort(Comparison);
					break;
				case SortWindow.SortType.HP:
					sortTypes.Add(SortWindow.SortType.HP);
					sortTypes.Add(SortWindow.SortType.LastPlay);
					sortTypes.Add(SortWindow.SortType.Rank);
					sortTypes.Add(SortWindow.SortType.Registration);
					objects.Sort(Comparison);			   
					break;
				case SortWindow.SortType.Attack:
					sortTypes.Add(SortWindow.SortType.Attack);
					sortTypes.Add(SortWindow.SortType.LastPlay);
					sortTypes.Add(SortWindow.SortType.Rank);
					sortTypes.Add(SortWindow.SortType.Registration);
					objects.Sort(Comparison);			   
					break;
				case SortWindow.SortType.Defence:
					sortTypes.Add(SortWindow.SortType.Defence);
					sortTypes.Add(SortWindow.SortType.LastPlay);
					sortTypes.Add(SortWindow.SortType.Rank);
					sortTypes.Add(SortWindow.SortType.Registration);
					objects.Sort(Comparison);			   
					break;
				case SortWindow.SortType.Element:
					sortTypes.Add(SortWindow.SortType.Element);
					sortTypes.Add(SortWindow.SortType.LastPlay);
					sortTypes.Add(SortWindow.SortType.Rank);
					sortTypes.Add(SortWindow.SortType.Registration);
					objects.Sort(Comparison);			   
					break;
				case SortWindow.SortType.Type:
					sortTypes.Add(SortWindow.SortType.Type);
					sortTypes.Add(SortWindow.SortType.LastPlay);
					sortTypes.Add(SortWindow.SortType.Rank);
					sortTypes.Add(SortWindow.SortType.Registration);
					objects.Sort(Comparison);			   
					break;
				case SortWindow.SortType.Rank:
					sortTypes.Add(SortWindow.SortType.Rank);
					sortTypes.Add(SortWindow.SortType.LastPlay);
					sortTypes.Add(SortWindow.SortType.Registration);
					objects.Sort(Comparison);			   
					break;
				default:
					// Only this path returns a value; the sorting cases return null.
					sortGuest = originGuests;
					break;
			}
		}


		if (guestButtons.Count > 0)
		{
			// The last four characters of the first row's name are cut off to form the base, so
			// "Item0003" gives "Item" and the rows become Item0001, Item0002 and so on.
			var baseName = guestButtons[0].name.Remove(guestButtons[0].name.Length - 4);
			for (var i = 0; i < objects.Count; i++)
			{
				objects[i].name = baseName + string.Format("{0:0000}", i + 1);
			}
		}

		return sortGuest;
	}

	/// <summary>
	/// A negative result puts a first. Rank, HP, Attack (b − a) and Defence, which compares Heal,
	/// sort descending: rank 30 against 20 gives −10, so a leads. Element, Type and BookNumber sort
	/// ascending, and the newer LastPlayDate goes first.
	/// </summary>
	private int Comparison(ButtonGuest a, ButtonGuest b)
	{
		int ret = 0;
		foreach (var type in sortTypes)
		{
			switch (type)
			{
				case SortWindow.SortType.GetTime:
					if(a.characterIcon.equipChara.Addtime == b.characterIcon.equipChara.Addtime)
					{
						ret = 0;
					}
					else
					{
						ret = (a.characterIcon.equipChara.Addtime >= b.characterIcon.equipChara.Addtime) ? -1 : 1;
					}
					break;
				case SortWindow.SortType.Rank:
					ret = b.guest.UserRank - a.guest.UserRank;
					break;
				case SortWindow.SortType.LastPlay:
					if (a.guest.LastPlayDate == b.guest.LastPlayDate)
					{
						ret = 0;
					}
					else
					{
						ret = (a.guest.LastPlayDate >= b.guest.LastPlayDate) ? -1 : 1;
					}
					break;
				case SortWindow.SortType.HP:
					ret = b.characterIcon.equipChara.Hp - a.characterIcon.equipChara.Hp;
					break;
				case SortWindow.SortType.Attack:
					ret = b.characterIcon.equipChara.Attack - a.characterIcon.equipChara.Attack;
					break;
				case SortWindow.SortType.Defence:
					ret = b.characterIcon.equipChara.Heal - a.characterIcon.equipChara.Heal;
					break;
				case SortWindow.SortType.Lv:
					ret = b.characterIcon.equipChara.Level - a.characterIcon.equipChara.Level;
					break;
				case SortWindow.SortType.Cost:
					ret = b.characterIcon.charaMaster.Cost - a.characterIcon.charaMaster.Cost;
					break;
				case SortWindow.SortType.RarityHi:
					ret = b.characterIcon.charaMaster.Rarity - a.characterIcon.charaMaster.Rarity;
					break;
				case SortWindow.SortType.Element:
					ret = a.characterIcon.charaMaster.Element - b.characterIcon.charaMaster.Element;
					break;
				case SortWindow.SortType.Type:
					// Only the first job type is compared.
					ret = a.characterIcon.charaMaster.JobType1 - b.characterIcon.charaMaster.JobType1;
					break;

				case SortWindow.SortType.BookNumber:
					ret = a.characterIcon.charaMaster.BookNumber - b.characterIcon.charaMaster.BookNumber;
					break;
			}
			if (ret != 0)
			{
				return ret;
			}
		}
		return ret;
	}
}
