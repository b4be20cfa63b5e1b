/// <summary>
/// One area of a quest world; IsHideLimit hides the area's time limit.
/// </summary>
public class QuestAreaMasterViewModel
{
    public QuestAreaMasterViewModel()
    {
    }

    public int AreaId { get; set; }
    public int WorldId { get; set; }
    public string Name { get; set; }
    public int IconId { get; set; }
    public int BgId { get; set; }
    public bool IsHideLimit { get; set; }
}
