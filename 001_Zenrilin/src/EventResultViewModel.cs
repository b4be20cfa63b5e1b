/// <summary>
/// Result holder with collection and mansion parts plus an integer event category.
/// </summary>
public class EventResultViewModel
{
    public CollectionResultViewModel CollectionResultViewModel;
    public MansionResultViewModel MansionResultViewModel;
    public int EventCategory;
}
