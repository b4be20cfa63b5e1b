/// <summary>
/// A monster placed in a wave and what it gives or drops when beaten.
/// </summary>
public class MonsterPositionViewModel
{
    public MonsterPositionViewModel()
    {
    }

    public int PositionId { get; set; }
    public int MonsterId { get; set; }
    public long Exp { get; set; }
    public long GrowthPoint { get; set; }
    public bool IsCharacterDrop { get; set; }
    public int DropCharacterRarity { get; set; }
    public bool IsBonusGrowthPointDrop { get; set; }
    public long BonusGrowthPoint { get; set; }
    public float HeartDropRate { get; set; }
    public bool IsEventItemDrop { get; set; }
    public string EventItemBundleName { get; set; }
    public long EventItemNum { get; set; }
}
