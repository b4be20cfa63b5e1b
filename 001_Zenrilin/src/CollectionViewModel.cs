/// <summary>
/// Aggregate for a collection event screen: one scene master record, arrays of button and reward
/// entries, and the user's collect state, all public fields with no behavior. The reward array
/// reuses CollectionRewardViewModel, so each element itself holds an EventRewardViewModel array,
/// giving two levels of nesting.
/// </summary>
public class EventCollectionViewModel
{
    public CollectionSceneMasterViewModel CollectionSceneMasterViewModel;
    public CollectionButtonMasterViewModel[] CollectionButtonMasterViewModels;
    public CollectionRewardViewModel[] CollectionRewardMasterViewModels;
    public UserCollectionViewModel UserCollectionViewModel;
}

public class CollectionSceneMasterViewModel
{
    public int EventId;
    public string Name;
    public string EventDetailUrl;
    public string BackImageUrl;
    public string MiddleImageUrl;
    public string FrontImageUrl;
    public string CollectTextFormat;
    public int SongId;
    public System.DateTime FromDate;
    public System.DateTime ToDate;
    public string Desc;
    public string StartButtonText;
    public int OpenType;
    public int OpenId;
}

public class CollectionButtonMasterViewModel
{
    public string ButtonText;
    public string ButtonUrl;
    public int BalloonType;
    public string BalloonLeft;
    public string BalloonCenter;
    public string BalloonRight;
}

public class UserCollectionViewModel
{
    public string SecureCode;
    public long CollectNum;
}
