/*
 * Adds numbered selection on top of the character list: selectIcons is a fixed array of selectMax
 * slots, where null means free. Init rebuilds the list and then marks the given characters.
 * AddSelect, RemoveSelect and SelectClear edit the slots and call the SetSelectAction hook, which
 * subclasses override.
 */
using System.Linq;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;

public class CharacterListSelect : CharacterListBase
{
    public int selectMax;
    public CharacterIconSelect[] selectIcons;

    protected UIManager parentSceneUI;

    protected override void Awake()
    {
        base.Awake();
        // Sized once here, so selectMax must be set before Awake runs.
        this.selectIcons = new CharacterIconSelect[this.selectMax];
        this.parentSceneUI = this.GetComponentInParent<UIManager>();
    }


    #region 初期化

    /// <summary>
    /// 初期化.
    /// </summary>
    public virtual void Init()
    {
        this.Init(null, null);
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    public virtual void Init(long[] ignoreEquipIds, UserEquipCharacterViewModel[] selectedIcons)
    {
        //リスト初期化
        base.Init(null, ignoreEquipIds);

        //選択中の項目を反映する
        this.SetSelected(selectedIcons);
    }

    public void SetSelected(UserEquipCharacterViewModel[] selectedIcons)
    {
        this.SelectClear();

        //選択中の項目を反映する
        if (selectedIcons != null)
        {
            for (int i = 0; i < selectedIcons.Length; i++)
            {
                // Characters missing from the list, such as ignored ones, are skipped; the number
                // shown is the character's position in selectedIcons.
                var icon = this.charaIcons.FirstOrDefault(x => x.equipChara.EquipId == selectedIcons[i].EquipId);
                if (icon != null)
                {
                    var iconSelect = icon.GetComponent<CharacterIconSelect>();
                    this.AddSelect(iconSelect);
                    iconSelect.SetSelect(true, i + 1);
                }
            }
        }
    }

    #endregion

    #region 選択処理

    public int AddSelect(CharacterIconSelect icon)
    {
        // Places the icon in the first free slot and returns its 1-based number, or -1 when all
        // slots are full; for example, with slots A, empty, C it fills the second slot and returns
        // 2.
        int ret = -1;
        for (int i = 0; i < this.selectIcons.Length; i++)
        {
            if (this.selectIcons[i] == null)
            {
                this.selectIcons[i] = icon;
                this.SetSelectAction();
                ret = i + 1;
                break;
            }
        }
        return ret;
    }

    public int RemoveSelect(CharacterIconSelect icon)
    {
        int ret = -1;
        for (int i = 0; i < this.selectIcons.Length; i++)
        {
            // Other slots do not shift, so removing leaves a gap that the next AddSelect fills.
            if (this.selectIcons[i] == icon)
            {
                this.selectIcons[i] = null;
                this.SetSelectAction();
                ret = i + 1;
                break;
            }
        }
        return ret;
    }

    protected virtual void SetSelectAction()
    {

    }

    public void SelectClear()
    {
        for (int i = 0; i < this.selectIcons.Length; i++)
        {
            if (this.selectIcons[i] != null)
            {
                this.selectIcons[i].SetSelect(false, -1);
                this.selectIcons[i] = null;
            }
        }
        this.SetSelectAction();
    }

    #endregion

}
