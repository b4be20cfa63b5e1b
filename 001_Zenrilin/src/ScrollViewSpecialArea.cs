/*
 * For each given area, finds the user quest entry in that area that ends soonest while still
 * ending after the server time. It then builds a button from the area and that entry. Areas with
 * no such entry get no button, and the areas keep their input order.
 */
using System;
using System.Linq;
using Zenrilin.Core.ViewModel;
using System.Collections.Generic;

public class ScrollViewSpecialArea : PoolManagerScrollView<ButtonSpecialArea>
{
    public List<ButtonSpecialArea> specialButtons
    {
        get { return objects; }
    }

    public void Init(QuestAreaMasterViewModel[] areas)
    {
        AllDelete();

        foreach (var area in areas)
        {
            var masters = Singleton<SystemManager>.Instance.masterData.UserQuest.Where(x => { return x.AreaId == area.AreaId; })
                                                    .Where(x => { return Singleton<SystemManager>.Instance.Now < x.ToDate; })
                                                    .OrderBy(x => { return x.ToDate; });
            var master = masters.FirstOrDefault();
            if (master == null) continue;
            // The end date is truncated to whole seconds. An entry with a ToDate of 12:00:00.600
            // and a server time of 12:00:00.300 passes the filter above, but 12:00:00 minus the
            // server time is -0.3 s, so the check below skips it.
            var nowDate = new DateTime(master.ToDate.Year,
                                       master.ToDate.Month,
                                       master.ToDate.Day,
                                       master.ToDate.Hour,
                                       master.ToDate.Minute,
                                       master.ToDate.Second);
            var server = Singleton<SystemManager>.Instance.Now;

            TimeSpan span = nowDate - server;

            if (span.TotalSeconds <= 0) continue;

            var data = AddObject();
            data.Init(area, master);
        }

        ResetPostion();

        scrollView.GetComponent<UIScrollViewCancelDragIfFits>().DragCheck();
    }
}
