/*
 * Confirmation panel for a fusion. It shows the base character's status, the filled material
 * slots, the growth point cost and the level that the added experience would reach. One Init
 * starts with empty slots and zero cost. The other takes back the selection, raw cost and
 * experience gain from the material select panel. Buttons lead to either select panel, or, once
 * the error check passes, insert the fusion check panel with the filled slots and the cost.
 */
using UnityEngine;
using System.Linq;
using Zenrilin.Core.ViewModel.User;

public class FusionConfirmationPanelManager : UIPanelManager {

    [SerializeField]
    private CharacterStatusDetailInfo characterStatusInfo;
    [SerializeField]
    private CharacterIconSelectFusionMaterial[] materialCharaIcons;
    [SerializeField]
    private UILabel consumptionPointTitleLabel;
    [SerializeField]
    private UILabel consumptionPointLabel;
    [SerializeField]
    private UILabel afterLvLabel;
    [SerializeField]
    private ButtonActiveController fusion_button;

    FusionErrorCheck fusionErrorCheck = new FusionErrorCheck();
    bool isGrowthPointError = false;
    /// <summary>
    /// Cost set by the latest SetConsumptionPoint call; it is the value handed to the fusion check
    /// panel.
    /// </summary>
    long consumptionPoint = 0;

    protected override void Awake() {
        base.Awake();
    }

    void Start() {
    }

    void Update() {
    }

    protected override void HandleButton(UIWidgetActionButton caller) {
        switch (caller.name) {
        case "Button_BaseSelect":
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            sceneUI.Pop();
            FusionBaseSelectPanelManager baseSelectPanelManager = sceneUI.Push<FusionBaseSelectPanelManager>("UI_Panel_FusionBaseSelect");
            baseSelectPanelManager.Init();
            break;
        case "Button_MaterialSelect":
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            sceneUI.Pop();
            FusionMaterialSelectPanelManager materialPanelManager = sceneUI.Push<FusionMaterialSelectPanelManager>("UI_Panel_FusionMaterialSelectScene");
            // The slots are passed on only when at least one is set; otherwise the material list
            // opens with no preselection.
            materialPanelManager.Init(characterStatusInfo.equipCharacter, materialCharaIcons.FirstOrDefault(x => x.isSet) ? materialCharaIcons : null);
            break;
        case "Button_Fusion":
            var isSetList =
                from x in materialCharaIcons
                where x.isSet == true
                    select x;

            // CharacterIconSelectFusionMaterial derives from CharacterIconTap, so the filled slots
            // convert directly to this array.
            CharacterIconTap[] isSetIcons = isSetList.ToArray();
            // With no filled slot the button does nothing, not even play the sound.
            if (isSetIcons.Length == 0) {
                return;
            }
            
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.Party);
            
            // A true result from Check ends the handling here, after both sounds have already run.
            if (fusionErrorCheck.Check()) {
                return;
            }
            FusionCheckPanelManager panelManager = sceneUI.Insert<FusionCheckPanelManager>("UI_Panel_FusionCheck", 101);
            panelManager.Init(characterStatusInfo.equipCharacter.EquipId, isSetIcons, consumptionPoint);
            break;
        default:
            base.HandleButton(caller);
            break;
        }
    }

    protected override void HandleSlider(UIWidgetActionSlider caller) {
        switch (caller.name) {
        case "":
            break;
        default:
            base.HandleSlider(caller);
            break;
        }
    }

    protected override void HandleToggle(UIWidgetActionToggle caller) {
        switch (caller.name) {
        case "":
            break;
        default:
            base.HandleToggle(caller);
            break;
        }
    }

    /// <summary>
    /// SetConsumptionPoint hands its growth point figures to fusionErrorCheck before
    /// fusionErrorCheck.Init runs at the end.
    /// </summary>
    public void Init(UserEquipCharacterViewModel baseChara) {
        characterStatusInfo.Init(baseChara);
        UpdateMaterialIcons(null);
        SetGlobalMenu();
        SetConsumptionPoint(0);
        SetAddExp(0);
        fusion_button.SetActive(false);
        fusionErrorCheck.Init(characterStatusInfo, materialCharaIcons, sceneUI);
    }

    /// <summary>
    /// This overload never calls characterStatusInfo.Init, so characterStatusInfo must already hold
    /// a base character. The raw cost is turned into the shown cost by GetCalcGrowPoint from that
    /// character's level, then cast to int.
    /// </summary>
    public void Init(CharacterIconSelect[] materialCharaIcons, int consumptionPoint, long addExpPoint) {
        CalcMaster calcMaster = new CalcMaster();
        UpdateMaterialIcons(materialCharaIcons);
        SetGlobalMenu();
        SetConsumptionPoint((int)calcMaster.GetCalcGrowPoint(characterStatusInfo.equipCharacter.Level, consumptionPoint));
        SetAddExp(addExpPoint);
        fusion_button.SetActive(true);
        fusionErrorCheck.Init(characterStatusInfo, this.materialCharaIcons, sceneUI);
    }

    public void SetGlobalMenu() {
        GlobalMenuSceneController globalMenuController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();

        globalMenuController.SetTitleBar("キャラクター強化", () => {
            sceneUI.Pop();
            FusionBaseSelectPanelManager panelManager = sceneUI.Push<FusionBaseSelectPanelManager>("UI_Panel_FusionBaseSelect");
            panelManager.Init();
        });
    }

    /// <summary>
    /// With null, every slot is cleared. Otherwise slot i takes selectIcons[i], and a null entry
    /// clears its slot. Slots past the array length keep their earlier state.
    /// </summary>
    private void UpdateMaterialIcons(CharacterIconSelect[] selectIcons) {
        if (selectIcons == null) {
            foreach (var icon in materialCharaIcons) {
                icon.Init(null);
            }
        } else {
            for (int i = 0; i < selectIcons.Length; i++) {
                materialCharaIcons[i].Init(selectIcons[i]);
            }
        }
    }

    /// <summary>
    /// When the cost exceeds the user's GrowthPoint, both labels get the red colour tag; otherwise
    /// they get no tag.
    /// </summary>
    private void SetConsumptionPoint(int point) {
        consumptionPoint = point;
        string colorStr = string.Empty;
        fusionErrorCheck.SetGrowthPoint(Singleton<SystemManager>.Instance.masterData.UserBase.GrowthPoint, point);

        if (Singleton<SystemManager>.Instance.masterData.UserBase.GrowthPoint < point) {
            colorStr = "[ff0000]";
            isGrowthPointError = true;
        }
        else {
            isGrowthPointError = false;
        }

        consumptionPointTitleLabel.text = colorStr + "消費P ";
        consumptionPointLabel.text = colorStr + string.Format("{0}", point);
    }

    /// <summary>
    /// Projects the base character's experience plus the gain onto the experience table. At or
    /// above the LowerExp of the max-level row, the gauge is full and "Max" is shown. Otherwise the
    /// row whose LowerExp to UpperExp range holds the sum gives the level and the gauge. Example:
    /// row 100 to 199 with a sum of 150 fills 50/99, about 0.505, and shows 199+1-150 = 50
    /// remaining. First throws if no row matches.
    /// </summary>
    private void SetAddExp(long addExpPoint) {

        long sumExp = characterStatusInfo.equipCharacter.Exp + addExpPoint;
        long maxExp = characterStatusInfo.expMasters.First(x => x.Level == characterStatusInfo.characterMaster.MaxLevel).LowerExp;
        if (sumExp >= maxExp) {
            characterStatusInfo.expGaugeSprite.fillAmount = 1f;
            characterStatusInfo.remainderExpLabel.text = "あと       0";
            afterLvLabel.text = "Max";
            return;
        }

        CharacterStatusDetailInfo.ExpMaster expMaster = characterStatusInfo.expMasters.First(x => x.LowerExp <= sumExp && x.UpperExp >= sumExp);
        float gaugePer = (float)(sumExp - expMaster.LowerExp) / (float)(expMaster.UpperExp - expMaster.LowerExp);
        characterStatusInfo.expGaugeSprite.fillAmount = gaugePer;
        characterStatusInfo.remainderExpLabel.text = "あと" + string.Format("{0}", (expMaster.UpperExp + 1) - sumExp);

        afterLvLabel.text = expMaster.Level.ToString();
    }

}
