/*
 * Adds up the fusion materials chosen in the inherited character list. It sums a growth point cost
 * and an experience gain against the base character's master record, then shows the count and
 * totals on labels and buttons. Init looks up that master record before calling the base Init, so
 * SetSelectAction can use it whenever the selection changes.
 */
using UnityEngine;
using System.Linq;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin;

public class CharacterListFusion : CharacterListSelect {
    [SerializeField]
    private UILabel selectLabel;
    [SerializeField]
    private UILabel getPointLabel;
    [SerializeField]
    private ButtonActiveController enterButton;
    [SerializeField]
    private ButtonActiveController clearButton;
    
    public int consumptionPoint = 0;
    public long expPoint = 0;

    CharacterMasterViewModel _base_chara;

    public void Init(UserEquipCharacterViewModel baseChara, CharacterIconSelectFusionMaterial[] materialCharaIcons) {
        // Stays null when no slot array is given; otherwise only slots with isSet true pass their
        // equipChara on as the preselection.
        UserEquipCharacterViewModel[] isSetIcons = null;
        if (materialCharaIcons != null) {
            isSetIcons =
                (from x in materialCharaIcons
                 where x.isSet == true
                     select x.equipChara).ToArray();
        }

        // FirstOrDefault leaves _base_chara null when no master entry has the base CharacterId.
        _base_chara = Singleton<SystemManager>.Instance.masterData.CharacterMaster.FirstOrDefault(x => x.CharacterId == baseChara.CharacterId);
        base.Init(new long[] { baseChara.EquipId }, isSetIcons);
    }

    protected override void SetSelectAction() {
        consumptionPoint = 0;
        expPoint = 0;
        int selectCount = 0;
        CalcMaster calcMaster = new CalcMaster();
        // Null entries are skipped, so the count and both totals cover filled entries only.
        foreach (var _chara in selectIcons) {
            if (_chara != null) {
                consumptionPoint += calcMaster.GetSubGrowthPoint();
                expPoint += calcMaster.GetAddExpPoint(_base_chara, _chara.equipChara, _chara.charaMaster);
                selectCount += 1;
            }
        }

        selectLabel.text = "選択数:" + string.Format("{0}", selectCount) + "/" + string.Format("{0}", selectMax);
        getPointLabel.text = "経験値:" + string.Format("{0}", expPoint) + "P";
        // Both buttons stay inactive until at least one material is chosen.
        enterButton.SetActive(selectCount > 0);
        clearButton.SetActive(selectCount > 0);
    }
}
