/*
 * Debug entry point that pushes the fusion confirmation panel and initialises it with the first
 * equipped character in master data.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.User;

public class FusionConfirmationSceneDebug : MonoBehaviour {
    public void EventStart() {
        FusionConfirmationPanelManager panelManager = Singleton<DebugScene>.Instance.sceneUI.Push<FusionConfirmationPanelManager>("UI_Panel_FusionConfirmation");
        panelManager.Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[0]);
    }
}
