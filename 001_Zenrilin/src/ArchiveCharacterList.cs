/*
 * Builds the character archive list with one pooled icon per CharacterMaster entry. The list is
 * sorted by the saved sort type, then each icon is initialized again as owned or not owned. Sort
 * reorders the pooled list, stores which parameter the icons should display, renames the icons
 * with a four-digit sequence and resets the scroll position. The first Init pass must run before
 * Sort, because Sort reads charaMaster from every icon.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ArchiveCharacterList : PoolManagerScrollView<ArchiveCharacterIconBase>
{
    // -----------------------------------------------
    /// <summary>
    /// Gets the character icons.
    /// </summary>
    public List<ArchiveCharacterIconBase> AllCharaIcons
    {
        get
        {
            // Returns the pool's current list, including the new list that Sort assigns.
            return objects;
        }
    }

    public virtual void Init()
    {
        // Null ids make every icon show as not owned.
        Init(null);
    }

    public virtual void Init(long[] archiveCharaIds)
    {
        // 全部消さないと冒頭へすっとんでしまう
        AllDelete();

        ArchiveCharacterIconBase temp;

        // マスターにあるキャラ数分Pool処理で増やしてアイコンを等間隔で配置
        foreach (var masterChara in Singleton<SystemManager>.Instance.masterData.CharacterMaster)
        {
            temp = AddObject();
            // This first pass only attaches master data so that Sort has something to order by.
            temp.Init(masterChara, false);
        }

        Sort(Singleton<SystemManager>.Instance.ArchiveCharacterSortType);

        // 取得済みのキャラのアイコンには1キャラ表示させる
        foreach (var iChara in AllCharaIcons)
        {
            // Matching is on BookNumber, so the ids array holds book numbers. This second pass
            // also reapplies the BookCharaParam that Sort just stored.
            if (archiveCharaIds != null && archiveCharaIds.Contains(iChara.charaMaster.BookNumber))
            {
                iChara.Init(iChara.charaMaster, true);
            }
            else
            {
                iChara.Init(iChara.charaMaster, false);
            }
        }
    }

    public void Sort(SortWindow.SortType type)
    {
        switch (type)
        {
            case SortWindow.SortType.BookNumber:
                // OrderBy is stable, so entries with equal keys keep their previous order.
                objects = objects.OrderBy(x => x.charaMaster.BookNumber).ToList();
                Singleton<SystemManager>.Instance.BookCharaParam = ArchiveCharacterIconBase.Param.BookNumber;
                break;


            case SortWindow.SortType.Cost:
                objects = objects.OrderByDescending(x => x.charaMaster.Cost).ToList();
                Singleton<SystemManager>.Instance.BookCharaParam = ArchiveCharacterIconBase.Param.Cost;
                break;

            case SortWindow.SortType.RarityHi:
                objects = objects.OrderByDescending(x => x.charaMaster.Rarity).ToList();
                Singleton<SystemManager>.Instance.BookCharaParam = ArchiveCharacterIconBase.Param.Rarity;
                break;

            case SortWindow.SortType.Element:
                objects = objects.OrderBy(x => x.charaMaster.Element).ToList();
                Singleton<SystemManager>.Instance.BookCharaParam = ArchiveCharacterIconBase.Param.Element;
                break;

            case SortWindow.SortType.Type:
                objects = objects.OrderBy(x => x.charaMaster.JobType1).ToList();
                Singleton<SystemManager>.Instance.BookCharaParam = ArchiveCharacterIconBase.Param.JobType;
                break;

            // An unknown type leaves both the order and BookCharaParam unchanged, but the icons
            // are still renamed.
            default:
                Debug.LogError("Error ArchiveCharacterListBase SortType None");
                break;
        }

        //プロパティのスタートインデックスでセット
        var front_No = AllCharaIcons[0].name.Remove(AllCharaIcons[0].name.Length - 4);
        for (int i = 0; i < objects.Count; i++)
        {
            //プロパティのスタートインデックスからセット
            objects[i].name = front_No + string.Format("{0:0000}", i + 1);

            //隠してたキャラを表示
            objects[i].gameObject.SetActive(true);
        }

        ResetPostion();
    }
}
