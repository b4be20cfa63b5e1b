/// <summary>
/// Result data for a collection event: item entries, a reward wrapper, a text format string, and
/// the collect counts before and after.
/// </summary>
public class CollectionResultViewModel
{
    public CollectionItemViewModel[] CollectionItemViewModels;
    public CollectionRewardViewModel CollectionRewardViewModel;
    public string CollectTextFormat;
    public long BeforeCollectNum;
    public long AfterCollectNum;
}

public class CollectionItemViewModel
{
    public string EventItemName;
    public long EventItemNum;
    public string EventItemBundleName;
    public string EventTitleLable;
}

/// <summary>
/// Wraps the reward array so the same type can nest inside both the result data and the event scene
/// data.
/// </summary>
public class CollectionRewardViewModel
{
    public EventRewardViewModel[] EventRewardViewModels;
}
