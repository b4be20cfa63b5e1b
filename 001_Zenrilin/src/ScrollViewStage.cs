/*
 * Rebuilds the stage list from pooled ButtonStage objects, highest StageId first. It adds a button
 * only for stages that have both a user quest entry and a QuestStageMaster entry, then resets the
 * scroll position and runs the drag check.
 */
using System.Linq;
using Zenrilin.Core.ViewModel;
using System.Collections.Generic;

public class ScrollViewStage : PoolManagerScrollView<ButtonStage>
{
    public List<ButtonStage> stageButtons
    {
        get { return objects; }
    }

    public void Init(QuestStageMasterViewModel[] stages)
    {
        AllDelete();

        var sortStages = stages.OrderByDescending(x => x.StageId);
        foreach(var master in sortStages)
        {
            var stage = Singleton<SystemManager>.Instance.masterData.UserQuest.FirstOrDefault(x => x.StageId == master.StageId);
            if (stage == null) continue;
            var questmaster = Singleton<SystemManager>.Instance.masterData.QuestStageMaster.FirstOrDefault(x => x.StageId == stage.StageId);
            if (questmaster == null) continue;
            var data = AddObject();
            // Passes the master entry looked up by StageId, not the element from the given array.
            data.Init(questmaster);
        }

        ResetPostion();

        scrollView.GetComponent<UIScrollViewCancelDragIfFits>().DragCheck();
    }
}
