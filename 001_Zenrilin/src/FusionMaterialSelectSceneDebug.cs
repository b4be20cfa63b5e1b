/*
 * Debug entry point that pushes the material select panel for the first equipped character in
 * master data, with no preselected materials.
 */
using UnityEngine;

public class FusionMaterialSelectSceneDebug : MonoBehaviour {
    public CharacterIconBase testIcon;
    public void EventStart() {
        FusionMaterialSelectPanelManager panelManager = Singleton<DebugScene>.Instance.sceneUI.Push<FusionMaterialSelectPanelManager>("UI_Panel_FusionMaterialSelectScene");
        panelManager.Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[0], null);
    }
}
