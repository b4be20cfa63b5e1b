/*
 * Shows the owned and maximum character counts and the current sort name. It also opens the sort
 * panel, whose callback re-sorts the linked list, saves the type on SystemManager and updates the
 * label.
 */
using UnityEngine;

public class CharacterListInfo : ExtendedMonoBehaviour
{
    public UILabel summeryLabel;
    public UILabel sortLabel;

    [SerializeField]
    private CharacterListBase characterList;

    [SerializeField]
    private UIPanelManager panelManager;

    public void Awake()
    {
        // Inspector values win; parent objects are searched only when these fields are unset.
        if (this.characterList == null)
        {
            this.characterList = this.GetComponentInParent<CharacterListBase>();
        }
        if (this.panelManager == null)
        {
            this.panelManager = this.GetComponentInParent<UIPanelManager>();
        }
    }

    public void Init()
    {
        this.summeryLabel.text = string.Format("{0}/{1}体",
            Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.Length,
            Singleton<SystemManager>.Instance.masterData.UserBase.GetMaxCharacterNum());

        this.sortLabel.text = Singleton<SystemManager>.Instance.CharacterSortType.ToName();
    }

    public void Sort()
    {
        Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

        // The sort panel is inserted into the parent panel's scene UI and calls SortAction with
        // the picked type.
        var _panel = this.panelManager.sceneUI.Insert<CharacterListSortPanelManager>("UI_Panel_CharacterListSort", 101);//ソートタイプ
        _panel.Init(Singleton<SystemManager>.Instance.CharacterSortType, this.SortAction);
    }

    private void SortAction(SortWindow.SortType type)
    {
        // Re-sorts first, then saves the type, so the next Init of the list reuses it.
        this.characterList.Sort(type);
		Singleton<SystemManager>.Instance.CharacterSortType = type;
		this.sortLabel.text = type.ToName();
		
        Debug.Log("SortType------------------------- = " + type);
    }


}
