/*
 * Rebuilds the area list from pooled ButtonArea objects. It adds a button only for areas that have
 * both a user quest entry and a QuestAreaMaster entry, then resets the scroll position and runs
 * the drag check.
 */
using System.Linq;
using Zenrilin.Core.ViewModel;
using System.Collections.Generic;

public class ScrollViewArea : PoolManagerScrollView<ButtonArea>
{
    public List<ButtonArea> areaButtons
    {
        get { return objects; }
    }

    public void Init(QuestAreaMasterViewModel[] areas) 
    {
        AllDelete();

        // Highest AreaId first: areas 1, 3 and 2 are listed as 3, 2, 1.
        var sortAreas = areas.OrderByDescending(x => x.AreaId);
        foreach(var master in sortAreas.ToArray())
        {
            var area = Singleton<SystemManager>.Instance.masterData.UserQuest.FirstOrDefault(x => x.AreaId == master.AreaId);
            if (area == null) continue;
            var questmaster = Singleton<SystemManager>.Instance.masterData.QuestAreaMaster.FirstOrDefault(x => x.AreaId == area.AreaId);
            if (questmaster == null) continue;
            var data = AddObject();
            data.Init(master);
        }

        ResetPostion();

        scrollView.GetComponent<UIScrollViewCancelDragIfFits>().DragCheck();
    }
}
