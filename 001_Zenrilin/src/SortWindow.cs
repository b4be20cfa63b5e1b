/*
 * Lists the sort orders that a window offers and reads the chosen one from the window's buttons;
 * SortEx maps each order to a Japanese display label.
 */
using UnityEngine;
using System.Linq;
using System;

public class SortWindow : ExtendedMonoBehaviour
{

		public enum SortType
		{
				None,
				Favorite,
				LastPlay,
				Registration,
				HP,
				Attack,
				Defence,
				Element,
				Type,
				Rank,
				GetTime,
				Lv,
				Cost,
				RarityHi,
				BookNumber,
				Song_Type,
				Song_Name,
				Song_Effect,
				Passive_Skill
		}

		/// <summary>
		/// Each button carries one sort type and a checked flag, and GetSelectSortType reads that
		/// flag.
		/// </summary>
		public ButtonSort[] sortButtons;

		public void Init (SortWindow.SortType type)
		{
				// Marks the button whose type matches; First throws if no button has that type.
				sortButtons.First (x => x.type == type).SetSelect ();
		}

		public SortWindow.SortType GetSelectSortType () {
				// Returns the type of the first checked button and throws when no button is
				// checked.
				var button = sortButtons.First (x => x.isCheck == true);
				return button.type;
		}
}

public static class SortEx
{
		public static string ToName (this SortWindow.SortType type)
		{
				// There is a case for every type except None and Passive_Skill.
				switch (type) {
				case SortWindow.SortType.Favorite:
						return "お気に入り";
				case SortWindow.SortType.LastPlay:
						return "最終プレイ";
				case SortWindow.SortType.Registration:
						return "登録順";
				case SortWindow.SortType.HP:
						return "HP";
				case SortWindow.SortType.Attack:
						return "攻撃力";
				case SortWindow.SortType.Defence:
						return "回復力";
				case SortWindow.SortType.Element:
						return "属性";
				case SortWindow.SortType.Type:
						return "タイプ";
				case SortWindow.SortType.Rank:
						return "ランク";
				case SortWindow.SortType.GetTime:
						return "取得順";
				case SortWindow.SortType.Lv:
						return "レベル";
				case SortWindow.SortType.Cost:
						return "コスト";
				case SortWindow.SortType.RarityHi:
						return "レアリティ";
				case SortWindow.SortType.BookNumber:
						return "No.";
				case SortWindow.SortType.Song_Type:
						return "曲タイプ";
				case SortWindow.SortType.Song_Name:
						return "曲名";
				case SortWindow.SortType.Song_Effect:
						return "曲効果";
				}

				// Any type without a case, including Passive_Skill, falls through to the enum name
				// "None".
				return SortWindow.SortType.None.ToString ();
		}
}
