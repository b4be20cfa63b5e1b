/// <summary>
/// Result data for a mansion event: old and new point totals with a title, and reward entries with
/// a next-floor string.
/// </summary>
public class MansionResultViewModel
{
    public MansionPointViewModel MansionPointViewModel;
    public MansionRewardViewModel MansionRewardViewModel;
}

public class MansionPointViewModel
{
    public string PointTitle;
    public long NewMansionPoint;  
    public long OldMansionPoint;
}

public class MansionRewardViewModel
{
    public EventRewardViewModel[] EventRewardViewModels;
    public string NextFloor;
}
