/*
 * Builds the pooled list of song rows, one per owned passive skill, and orders it. Init clears the
 * pool, creates and initialises a row for each owned skill, sorts by the saved song sort type,
 * then refreshes the header. Sort turns the chosen type into a chain of keys stored in sortTypes.
 * Comparison walks that chain and returns the first non-zero difference. After sorting, rows are
 * renamed with a four-digit position suffix and their positions reset. SongListInfo calls Sort
 * again when the user picks a new type.
 */
using UnityEngine;
using System.Collections.Generic;
//---------------------------------------------------------
// 所持楽譜一覧
//---------------------------------------------------------
using System;

public class ScrollViewSongList : PoolManagerScrollView<ButtonSongList> 
{
    // サウンドリスト
    [SerializeField]
    SongListInfo songListInfo;
    // ソートの情報を設定
    private List<SortWindow.SortType>sortTypes;

    public List<ButtonSongList> songButtons
    {
        get { return objects; }
    }
	
    public void Init()
    {
        // 一度リストを破棄
        AllDelete();

        // Before sorting, rows follow the order of UserPassiveSkill.
        foreach(var userPassiveSkill in Singleton<SystemManager>.Instance.masterData.UserPassiveSkill)
        {
            ButtonSongList button = AddObject(null);
            button.Init(userPassiveSkill);
        }

        Sort(Singleton<SystemManager>.Instance.SongSortType);

        songListInfo.Init();
    }

    public void Sort(SortWindow.SortType type)
    {
        // An empty list returns early, which also skips renaming and ResetPostion; renaming needs
        // songButtons[0].
        if (songButtons.Count < 1)
        {
            return;
        }
        sortTypes = new List<SortWindow.SortType>();
        switch (type)
        {
            case SortWindow.SortType.Song_Type:
                sortTypes.Add(SortWindow.SortType.Song_Type);
                sortTypes.Add(SortWindow.SortType.Lv);
                sortTypes.Add(SortWindow.SortType.BookNumber);
                sortTypes.Add(SortWindow.SortType.Passive_Skill);
				objects.Sort(Comparison);
                break;

            case SortWindow.SortType.Song_Name:
                sortTypes.Add(SortWindow.SortType.Song_Name);
                sortTypes.Add(SortWindow.SortType.Lv);
                sortTypes.Add(SortWindow.SortType.Song_Type);
                sortTypes.Add(SortWindow.SortType.BookNumber);
                sortTypes.Add(SortWindow.SortType.Passive_Skill);
                objects.Sort(Comparison);
                break;

            case SortWindow.SortType.Song_Effect:
                sortTypes.Add(SortWindow.SortType.Song_Effect);
                sortTypes.Add(SortWindow.SortType.Lv);
                sortTypes.Add(SortWindow.SortType.Song_Type);
                sortTypes.Add(SortWindow.SortType.BookNumber);
                sortTypes.Add(SortWindow.SortType.Passive_Skill);
                objects.Sort(Comparison);
                break;
			// For any other type sortTypes stays empty and nothing is sorted, but renaming and
			// ResetPostion still run.
			default:
                Debug.LogError("Error CharacterListBase SortType None");
                break;
        }
        // 名前ナンバーを張替え
        string baseName = songButtons[0].name.Remove(songButtons[0].name.Length - 4);
        for (int i = 0; i < objects.Count; i++)
        {
            // The 0000 format pads the position: i = 0 gives "0001" and i = 11 gives "0012".
            objects[i].name = baseName + string.Format("{0:0000}", i + 1);
        }
		ResetPostion();
    }
    /// <summary>
    /// ソートの定義
    /// </summary>
    int Comparison(ButtonSongList a, ButtonSongList b)
    {
        // 0 means "equal so far"; each key is consulted only while all earlier keys tie.
        int result = 0;
        foreach(SortWindow.SortType type in sortTypes)
        {
			switch (type){
				//タイプ
				case SortWindow.SortType.Song_Type:
					// The sign of the integer difference decides the order, so every key sorts
					// ascending: Type 3 against Type 1 gives 2, placing a after b.
					var typeResult = a.passiveSkillMaster.Type - b.passiveSkillMaster.Type;
					result = typeResult;
					break;
				//名前
				case SortWindow.SortType.Song_Name:
					// This compares the passive skill's Name, the text in passiveskillNameLabel,
					// using culture-sensitive string.Compare.
					var nameResult = string.Compare(a.passiveSkillMaster.Name, b.passiveSkillMaster.Name);
					result = nameResult;
					break;
				//種別
				case SortWindow.SortType.Song_Effect:
					var categoryResult = a.passiveSkillMaster.Category - b.passiveSkillMaster.Category;
					result = categoryResult;
					break;
				//Lv
				case SortWindow.SortType.Lv:
					var levelResult = a.passiveSkillMaster.Level - b.passiveSkillMaster.Level;
					result = levelResult;
					break;
				//楽譜ナンバー
				case SortWindow.SortType.BookNumber:
					var songIdResult = a.passiveSkillMaster.SongId - b.passiveSkillMaster.SongId;
					result = songIdResult;
					break;
				//FPスキル
				case SortWindow.SortType.Passive_Skill:
					// PassiveSkillId is the last tie-breaker in each of the three chains.
					var skillIdResult = a.passiveSkillMaster.PassiveSkillId - b.passiveSkillMaster.PassiveSkillId;
					result = skillIdResult;
					break;

				default:
					Debug.LogError("Error CharacterListBase SortType None"); 
					break;
			}
            if (result != 0)
            {
                return result;
            }
		}
            // All keys equal, or an empty chain, returns 0.
            return result;
        }
	}
