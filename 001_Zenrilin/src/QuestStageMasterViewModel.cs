/// <summary>
/// One stage of a quest area, its stamina cost and the stories played before and after it.
/// </summary>
public class QuestStageMasterViewModel
{
    public QuestStageMasterViewModel()
    {
    }

    public int StageId { get; set; }
    public int WorldId { get; set; }
    public int AreaId { get; set; }
    public string Name { get; set; }
    public int Stamina { get; set; }
    public int StartStoryId { get; set; }
    public int EndStoryId { get; set; }
}
