/*
 * Fills a pooled scroll view with one icon per equipped character from the master data, marks the
 * ones in the party, and orders them. Init builds the icons and registers their alpha changers. It
 * then calls Sort with the sort type saved on SystemManager, refreshes the info panel and starts
 * the alpha change. Sort turns one chosen key into a chain of tie-breakers held in sortTypes,
 * which Comparison reads. It also stores the stat that every icon then shows through SetParam.
 * Sort can be called on its own, as the info panel does, to reorder icons that already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;

public class CharacterListBase : PoolManagerScrollView<CharacterIconBase>
{
    /// <summary>
    /// Optional; when it is assigned, Init refreshes its count and sort labels after the list is
    /// rebuilt.
    /// </summary>
    [SerializeField] protected CharacterListInfo characterListInfo;
    /// <summary>
    /// ソートタイプ.
    /// </summary>
    private List<SortWindow.SortType> sortTypes;
    /// <summary>
    /// 表示パラメーター.
    /// </summary>
    protected CharacterIconBase.Param param;

    /// <summary>
    /// Collects the UIAlphaChanger of each icon built by Init and is started once the list is
    /// sorted; Init uses it without a null check, so it must be assigned.
    /// </summary>
    [SerializeField]
    protected UIAlphaChangerController alphaChangerController;

    /// <summary>
    /// キャラアイコンリスト.
    /// </summary>
    public List<CharacterIconBase> charaIcons
    {
        // Returns the pool's object list itself, so sorting or renaming through objects is seen
        // here too.
        get
        {
            return objects;
        }
    }

    #region 初期化

    /// <summary>
    /// 初期化.
    /// </summary>
    public virtual void Init()
    {
        // Passing null for both makes the overload read party ids from master data and show every
        // character.
        Init(null, null);
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    /// <param name="inPartyEquipIds">パーティ入りしているものは+を表示.</param>
    /// <param name="ignoreEquipIds">表示しないEquipId.</param>
    public virtual void Init(long[] inPartyEquipIds, long[] ignoreEquipIds)
    {
        // Removes the icons from any earlier Init so the list is rebuilt from scratch.
        this.AllDelete();

        if (inPartyEquipIds == null)
        {
            // Used only when the caller gives none; the result may still be null, which the
            // in-party test below allows for.
            inPartyEquipIds = Singleton<SystemManager>.Instance.masterData.GetPartyEquipIds();
        }

        UserEquipCharacterViewModel[] models;
        if (ignoreEquipIds == null)
        {
            models = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter;
        }
        else
        {
            // Drops each character whose EquipId is in ignoreEquipIds; the rest keep master-data
            // order until Sort runs.
            models = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.Where(x => !ignoreEquipIds.Contains(x.EquipId)).ToArray();
        }

        // Cleared before the icons are made, so the controller only holds changers of the icons
        // built in this pass.
        alphaChangerController.changeObjects.Clear();

        foreach (UserEquipCharacterViewModel equipCharacters in models)
        {
            var fab = this.AddObject();
            //inPartyEquipIdsが空のケースが存在する MUPF-3067
            var inParty = inPartyEquipIds != null && inPartyEquipIds.FirstOrDefault(x => x == equipCharacters.EquipId) != default(long);
            // inParty is true when the id appears in inPartyEquipIds; because FirstOrDefault
            // returns 0 when nothing matches, an EquipId of 0 is never reported as in the party.
            fab.Init(equipCharacters, inParty, true);

            // Icons without a UIAlphaChanger are still listed but take no part in the alpha
            // change.
            var alpha = fab.GetComponent<UIAlphaChanger>();
            if (alpha != null)
            {
                alphaChangerController.changeObjects.Add(alpha);
            }
        }

        // Orders the new icons by the sort type saved on SystemManager, which CharacterListInfo
        // updates when the user picks another.
        Sort(Singleton<SystemManager>.Instance.CharacterSortType);

        //情報表示初期化
        if (characterListInfo != null)
        {
            characterListInfo.Init();
        }

        // Runs once per Init, after every icon is built, sorted and registered.
        alphaChangerController.ChangeStart();
    }

    #endregion
    #region ソート

    /// <summary>
    /// Sets the tie-break chain for the chosen type, reorders the pool's objects with Comparison,
    /// then renames, activates and refreshes every icon; an empty list returns at once and keeps
    /// the previous chain and param.
    /// </summary>
    public void Sort(SortWindow.SortType type)
    {
        if (this.charaIcons.Count < 1)
            return;

        this.sortTypes = new List<SortWindow.SortType>();
        // Each case puts the chosen key first and follows it with tie-breakers; for example, HP
        // sorts by HP, then Element, Rarity, Level and BookNumber.
        switch (type)
        {
            case SortWindow.SortType.GetTime:
                this.sortTypes.Add(SortWindow.SortType.GetTime);
                this.sortTypes.Add(SortWindow.SortType.Element);
                this.sortTypes.Add(SortWindow.SortType.RarityHi);
                this.sortTypes.Add(SortWindow.SortType.BookNumber);
                this.objects.Sort(this.Comparison);
                this.param = CharacterIconBase.Param.Lv;
                break;
            case SortWindow.SortType.HP:
                this.sortTypes.Add(SortWindow.SortType.HP);
                this.sortTypes.Add(SortWindow.SortType.Element);
                this.sortTypes.Add(SortWindow.SortType.RarityHi);
                this.sortTypes.Add(SortWindow.SortType.Lv);
                this.sortTypes.Add(SortWindow.SortType.BookNumber);
                this.objects.Sort(this.Comparison);
                this.param = CharacterIconBase.Param.Hp;
                break;
            case SortWindow.SortType.Attack:
                this.sortTypes.Add(SortWindow.SortType.Attack);
                this.sortTypes.Add(SortWindow.SortType.Element);
                this.sortTypes.Add(SortWindow.SortType.RarityHi);
                this.sortTypes.Add(SortWindow.SortType.Lv);
                this.sortTypes.Add(SortWindow.SortType.BookNumber);
                this.objects.Sort(this.Comparison);
                this.param = CharacterIconBase.Param.Attack;
                break;
            case SortWindow.SortType.Defence:
                this.sortTypes.Add(SortWindow.SortType.Defence);
                this.sortTypes.Add(SortWindow.SortType.Element);
                this.sortTypes.Add(SortWindow.SortType.RarityHi);
                this.sortTypes.Add(SortWindow.SortType.Lv);
                this.sortTypes.Add(SortWindow.SortType.BookNumber);
                this.objects.Sort(this.Comparison);
                this.param = CharacterIconBase.Param.Heal;
                break;
            case SortWindow.SortType.Lv:
                this.sortTypes.Add(SortWindow.SortType.Lv);
                this.sortTypes.Add(SortWindow.SortType.Element);
                this.sortTypes.Add(SortWindow.SortType.RarityHi);
                this.sortTypes.Add(SortWindow.SortType.BookNumber);
                this.objects.Sort(this.Comparison);
                this.param = CharacterIconBase.Param.Lv;
                break;
            case SortWindow.SortType.Cost:
                this.sortTypes.Add(SortWindow.SortType.Cost);
                this.sortTypes.Add(SortWindow.SortType.Element);
                this.sortTypes.Add(SortWindow.SortType.RarityHi);
                this.sortTypes.Add(SortWindow.SortType.Lv);
                this.sortTypes.Add(SortWindow.SortType.BookNumber);
                this.objects.Sort(this.Comparison);
                this.param = CharacterIconBase.Param.Cost;
                break;
            case SortWindow.SortType.RarityHi:
                this.sortTypes.Add(SortWindow.SortType.RarityHi);
                this.sortTypes.Add(SortWindow.SortType.Element);
                this.sortTypes.Add(SortWindow.SortType.Lv);
                this.sortTypes.Add(SortWindow.SortType.BookNumber);
                this.objects.Sort(this.Comparison);
                this.param = CharacterIconBase.Param.Rarity;
                break;
            case SortWindow.SortType.Element:
                this.sortTypes.Add(SortWindow.SortType.Element);
                this.sortTypes.Add(SortWindow.SortType.RarityHi);
                this.sortTypes.Add(SortWindow.SortType.Lv);
                this.sortTypes.Add(SortWindow.SortType.BookNumber);
                this.objects.Sort(this.Comparison);
                this.param = CharacterIconBase.Param.Lv;
                break;
            case SortWindow.SortType.Type:
                this.sortTypes.Add(SortWindow.SortType.Type);
                this.sortTypes.Add(SortWindow.SortType.Element);
                this.sortTypes.Add(SortWindow.SortType.RarityHi);
                this.sortTypes.Add(SortWindow.SortType.Lv);
                this.objects.Sort(this.Comparison);
                this.param = CharacterIconBase.Param.Lv;
                break;
                
            // An unknown type leaves sortTypes empty and the list unsorted, but the naming,
            // activation and param refresh below still run with the previous param.
            default:
                Debug.LogError("Error CharacterListBase SortType None");
                break;
        }

        // Takes the first icon's name minus its last four characters as the base, so names must be
        // at least four characters long; for example, Icon0005 gives Icon, and the icons are
        // renamed Icon0001, Icon0002 and so on in sorted order.
        var name = charaIcons[0].name.Remove(charaIcons[0].name.Length - 4);
        for (int i = 0; i < this.objects.Count; i++)
        {
            this.objects[i].name = name + string.Format("{0:0000}", i + 1);
            // Every icon is activated, including any that were hidden before the sort.
            this.objects[i].gameObject.SetActive(true);
        }

        this.SetParam();
        this.ResetPostion();
    }

    /// <summary>
    /// Walks sortTypes in order and returns the first non-zero result, so later keys only decide
    /// ties; 0 means the icons are equal on every key.
    /// </summary>
    private int Comparison(CharacterIconBase a, CharacterIconBase b)
    {
        int ret = 0;
        foreach (var sortType in this.sortTypes)
        {
            switch (sortType)
            {
                // A later Addtime sorts first: when a's Addtime is greater, -1 puts a ahead.
                case SortWindow.SortType.GetTime:
                    if (a.equipChara.Addtime == b.equipChara.Addtime)
                    {
                        ret = 0;
                    }
                    else
                    {
                        ret = ((a.equipChara.Addtime >= b.equipChara.Addtime) == true) ? -1 : 1;
                    }
                    break;
                case SortWindow.SortType.HP:
                    // HP, Attack, Heal, Level, Cost and Rarity use b minus a, giving descending
                    // order; for example, HP 500 against 300 gives 300 - 500 = -200, so the 500
                    // icon comes first.
                    ret = b.equipChara.Hp - a.equipChara.Hp;
                    break;
                case SortWindow.SortType.Attack:
                    ret = b.equipChara.Attack - a.equipChara.Attack;
                    break;
                case SortWindow.SortType.Defence:
                    ret = b.equipChara.Heal - a.equipChara.Heal;
                    break;
                case SortWindow.SortType.Lv:
                    ret = b.equipChara.Level - a.equipChara.Level;
                    break;
                case SortWindow.SortType.Cost:
                    ret = b.charaMaster.Cost - a.charaMaster.Cost;
                    break;
                case SortWindow.SortType.RarityHi:
                    ret = b.charaMaster.Rarity - a.charaMaster.Rarity;
                    break;
                case SortWindow.SortType.Element:
                    // Element, JobType1 and BookNumber use a minus b, giving ascending order.
                    ret = a.charaMaster.Element - b.charaMaster.Element;
                    break;
                case SortWindow.SortType.Type:
                    ret = a.charaMaster.JobType1 - b.charaMaster.JobType1;
                    break;
                case SortWindow.SortType.BookNumber:
                    ret = a.charaMaster.BookNumber - b.charaMaster.BookNumber;
                    break;
            }

            if (ret != 0)
            {
                return ret;
            }
        }

        return ret;
    }

    /// <summary>
    /// Pushes the stat chosen by the last Sort to every icon, so the shown value matches the sort
    /// key.
    /// </summary>
    public void SetParam()
    {
        foreach (var child in this.charaIcons)
        {
            child.SetParam(this.param);
        }
    }

    #endregion
}
