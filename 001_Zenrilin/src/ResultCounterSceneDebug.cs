/*
 * Debug hook that selects the stage numbered selectStageID, then pushes and initializes the result
 * counter panel.
 */
using UnityEngine;
using System.Linq;
using Zenrilin.Core.ViewModel;
using static ZenrilinCode;

public class ResultCounterSceneDebug : MonoBehaviour {
    public int selectStageID = 10101;

    public void EventStart ()
    {
        // First throws if the user quest data has no entry with that id.
        Singleton<SystemManager>.Instance.selectStage = Singleton<SystemManager>.Instance.masterData.UserQuest.First(x => x.StageId == selectStageID);
        var rco = Singleton<DebugScene>.Instance.sceneUI.Push<ResultCounterPanelManager>("UI_Panel_ResultCounter", 1);
        rco.Init(); 
    }
}
