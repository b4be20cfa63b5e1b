/// <summary>
/// One wave of a quest; a WaveType other than 0 marks a boss wave.
/// </summary>
public class QuestWaveViewModel
{
    public QuestWaveViewModel()
    {
    }

    public int WaveId { get; set; }
    public int WaveType { get; set; }
    public int StageBgId1 { get; set; }
    public int StageBgId2 { get; set; }
    public int StageBgId3 { get; set; }
    public MonsterPositionViewModel[] MonsterPosition { get; set; }
}
