/// <summary>
/// One world of the quest map.
/// </summary>
public class QuestWorldMasterViewModel
{
    public QuestWorldMasterViewModel()
    {
    }

    public int WorldId { get; set; }
    public string Name { get; set; }
    public int IconId { get; set; }
}
