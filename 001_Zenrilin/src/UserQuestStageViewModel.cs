using System;

/// <summary>
/// A stage open to the user: whether it is new or cleared, its open period and its running bonuses.
/// </summary>
public class UserQuestStageViewModel
{
    public UserQuestStageViewModel()
    {
    }

    public int StageId { get; set; }
    public int WorldId { get; set; }
    public int AreaId { get; set; }
    public bool IsNew { get; set; }
    public bool IsClear { get; set; }
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }
    public StageBonusViewModel[] StageBonuses { get; set; }
}
