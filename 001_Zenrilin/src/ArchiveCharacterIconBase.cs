/*
 * Extends the tap icon with a book-number label and a parameter label, whose visibility and text
 * follow the list's current sort parameter. Init first runs the base icon setup, which stores
 * charaMaster. It then calls SetParam(Param) with the parameter saved on SystemManager, and only
 * then writes the number text. The JobType and Cost cases read charaMaster, so SetParam(Param)
 * must run after the base Init.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;

public class ArchiveCharacterIconBase : ArchiveCharacterIconTap
{
    public UILabel NumberLabel;
    public UILabel paramLabel;

    public virtual void Init(CharacterMasterViewModel masterChara, bool isAchived)
    {
        base.Init(masterChara, isAchived);
        SetParam(Singleton<SystemManager>.Instance.BookCharaParam);

        /// 図鑑no.入れる
        if (NumberLabel != null) NumberLabel.text = string.Format("No.{0}",masterChara.BookNumber);
    }

    public void SetParam(Param param)
    {        
        switch(param)
        {
            //図鑑番号を表示する時
            case Param.BookNumber:
                // Book-number mode passes -1 to hide the parameter label, so only the number label
                // shows.
                SetParam(-1);
                NumberLabel.gameObject.SetActive(true);
                break;
            //職種
            case Param.JobType:
                NumberLabel.gameObject.SetActive(false);
                // JobType1 here only decides visibility: any value of 0 or more shows the label,
                // which then gets the job name text.
                SetParam(charaMaster.JobType1);
                paramLabel.text = GetJobTypeString(charaMaster);
                break;
            //コスト
            case Param.Cost:
                NumberLabel.gameObject.SetActive(false);
                // A cost of 0 or more shows the label with the cost; for example, cost 12 shows
                // "12".
                SetParam(charaMaster.Cost);
                paramLabel.text = charaMaster.Cost.ToString();
                break;
            //レアリティ
            case Param.Rarity:
                // Rarity and Element modes both hide the number label and the parameter label.
                SetParam(-1);
                NumberLabel.gameObject.SetActive(false);
                break;
            //属性
            case Param.Element:
                SetParam(-1);
                NumberLabel.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// UILabelの表示非表示を引数で
    /// </summary>
    public void SetParam(int val)
    {
        // Only a negative value hides the label, so zero counts as visible.
        if (val < 0)
        {
            paramLabel.gameObject.SetActive(false);
        }
        else
        {
            paramLabel.gameObject.SetActive(true);
        }
    }

    public string GetJobTypeString(CharacterMasterViewModel charaMaster)
    {
        // The second job is added only when it is above 0; JobType1 2 with JobType2 5 gives the
        // two enum names joined by "/".
        if (charaMaster.JobType2 > 0)
        {
            return ((ZenrilinCode.JobType)charaMaster.JobType1).ToString() + "/" + ((ZenrilinCode.JobType)charaMaster.JobType2).ToString();
        }
        return ((ZenrilinCode.JobType)charaMaster.JobType1).ToString();
    }

    public enum Param
    {
        BookNumber,    // デフォルトのステータス：図鑑no.
        JobType,       // 職種
        Element,       // 属性
        Cost,          // コスト
        Rarity,        // レアリティ
    }
}
