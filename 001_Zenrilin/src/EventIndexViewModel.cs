/// <summary>
/// Aggregate for an event index screen: a common master record, button and reward arrays, and the
/// user's point state. The master and button types repeat the collection scene and button layouts
/// field for field, except that EventCategory and TextFormat replace CollectTextFormat.
/// EventUserViewModel holds a long Point and a Desc instead of CollectNum.
/// </summary>
public class EventIndexViewModel
{
    public EventCommonMasterViewModel EventCommonMasterViewModel;
    public EventButtonMasterViewModel[] EventButtonMasterViewModels;
    public EventRewardViewModel[] EventRewardViewModels;
    public EventUserViewModel EventUserViewModel;
}

public class EventCommonMasterViewModel
{
    public int EventId;
    public int EventCategory;
    public string Name;
    public string EventDetailUrl;
    public string BackImageUrl;
    public string MiddleImageUrl;
    public string FrontImageUrl;
    public string TextFormat;
    public int SongId;
    public System.DateTime FromDate;
    public System.DateTime ToDate;
    public string Desc;
    public string StartButtonText;
    public int OpenType;
    public int OpenId;
}

public class EventButtonMasterViewModel
{
    public string ButtonText;
    public string ButtonUrl;
    public int BalloonType;
    public string BalloonLeft;
    public string BalloonCenter;
    public string BalloonRight;
}

public class EventUserViewModel
{
    public string SecureCode;
    public long Point;
    public string Desc;
}
