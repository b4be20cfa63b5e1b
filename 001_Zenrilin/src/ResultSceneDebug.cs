/*
 * Debug entry that sets up the result scene: resets the KPI view model, selects the user quest
 * with StageId equal to selectStageID, then enables the scene.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Quest;
using System.Linq;

public class ResultSceneDebug : MonoBehaviour
{
    public ResultSceneController scene;
    public int selectStageID = 10101;

    public void EventStart()
    {
        Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel = new UserQuestKpiViewModel();
        Singleton<SystemManager>.Instance.selectStage = Singleton<SystemManager>.Instance.masterData.UserQuest.First(x => x.StageId == selectStageID);
        scene.EnableScene();
    }
}
