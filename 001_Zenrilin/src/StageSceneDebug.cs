/*
 * Debug entry that pushes the stage panel onto the debug scene's UI and initialises it with the
 * first QuestAreaMaster entry.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel;
using System.Linq;

public class StageSceneDebug : MonoBehaviour {

    public QuestEventBannerController eventBannerController;

    public void EventStart()
    {
        var area = Singleton<DebugScene>.Instance.sceneUI.Push<StagePanelManager>("UI_Panel_Stage");
        area.Init(Singleton<SystemManager>.Instance.masterData.QuestAreaMaster.First());
    }
}
