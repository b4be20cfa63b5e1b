using System;

/// <summary>
/// A bonus running on a stage until ToDate; BonusType 4 scales the stamina cost by Value percent.
/// </summary>
public class StageBonusViewModel
{
    public StageBonusViewModel()
    {
    }

    public int BonusType { get; set; }
    public int Value { get; set; }
    public string Desc { get; set; }
    public DateTime ToDate { get; set; }
}
