/*
 * Panel comparing a party member with its candidate replacement. It shows both status cards and
 * the signed HP, attack and defence differences given by the caller. Change swaps the two
 * characters through the character select panel's buttonPartyChange. From the index flow it then
 * waits on ConnectionPartyChange; otherwise it returns straight to the party edit panel. Back only
 * pops this panel.
 */
using UnityEngine;

public class PartyEditCharacterChangePanelManager : UIPanelManager {
    [SerializeField]
    private CharacterStatusInfo targetCharacterInfo;
    [SerializeField]
    private CharacterStatusInfo changeCharacterInfo;

    [SerializeField]
    private UILabel differenceHPLabel;
    [SerializeField]
    private UILabel differenceAtkackLabel;
    [SerializeField]
    private UILabel differenceDefenceLabel;

    /// <summary>
    /// Kept from init so the Change button can exchange these two characters.
    /// </summary>
    Zenrilin.Core.ViewModel.User.UserEquipCharacterViewModel targetCharacter;
    Zenrilin.Core.ViewModel.User.UserEquipCharacterViewModel changeCharacter;


    protected override void Awake() {
    }

    void Start() {
    }

    void Update() {
    }

    protected override void HandleButton(UIWidgetActionButton caller) {
        switch (caller.name) {
        case "Button_Back":
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
            sceneUI.Pop();
            break;
        case "Button_Change":
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

            // Find's result is used without a null check, so the character select panel must still
            // be reachable; its isIndex flag chooses the return path.
            PartyEditCharacterSelectPanelManager panelManager = sceneUI.Find<PartyEditCharacterSelectPanelManager>();
            panelManager.buttonPartyChange.Exchange(targetCharacter, changeCharacter);


            if (panelManager.isIndex) {
                // On success this panel is popped, the select panel removed and the party index
                // pushed. On failure only a log is written and the panel stays open.
                panelManager.buttonPartyChange.ConnectionPartyChange(()=>{
                    Debug.Log("ConnectionPartyChange OK--------");
                    sceneUI.Pop();
                    sceneUI.Remove<PartyEditCharacterSelectPanelManager>();
                    PartyIndexPanelManager panelmanager = sceneUI.Push<PartyIndexPanelManager>("UI_Panel_PartyIndex");
                    panelmanager.Init(-1);
                }, ()=>{
                    Debug.Log("ConnectionPartyChange NG--------");
                });
            } else {
                // Without the index flag there is no callback to wait on; the return to party edit
                // happens at once.
                sceneUI.Pop();
                sceneUI.Remove<PartyEditCharacterSelectPanelManager>();
                PartyEditPanelManager partyEditPanelManager = sceneUI.Push<PartyEditPanelManager>("UI_Panel_PartyEdit");
                partyEditPanelManager.InitPartyUpdate();
            }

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
        base.HandleToggle(caller);
    }

    /// <summary>
    /// The differences are not computed here; only their sign and magnitude are shown.
    /// </summary>
    public void init(Zenrilin.Core.ViewModel.User.UserEquipCharacterViewModel targetCharacter, Zenrilin.Core.ViewModel.User.UserEquipCharacterViewModel changeCharacter, 
                     int differenceHP, int differenceAtkack, int differenceDefence) {
        this.targetCharacter = targetCharacter;
        this.changeCharacter = changeCharacter;

        targetCharacterInfo.Init(targetCharacter);
        changeCharacterInfo.Init(changeCharacter);

        SetDifferenceValue(differenceHPLabel,differenceHP);
        SetDifferenceValue(differenceAtkackLabel,differenceAtkack);        
        SetDifferenceValue(differenceDefenceLabel,differenceDefence);

    }

    /// <summary>
    /// Zero counts as a gain: 0 shows as "＋0" in the gain colour, while -15 shows as "ー15" in the
    /// loss colour.
    /// </summary>
    void SetDifferenceValue(UILabel label, int value) {
        string sign;

        if (value >= 0) {
            sign = "＋";
            label.color = new Color32(241,131,146,255);
        }else{
            sign = "ー";
            label.color = new Color32(104,106,248,255);
        }

        label.text = sign + string.Format("{0}", Mathf.Abs(value));
    }
}
