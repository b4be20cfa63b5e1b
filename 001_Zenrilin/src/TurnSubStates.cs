/// <summary>
/// ターン内の段階。Start is first, so a machine that has not changed state yet is not Over.
/// </summary>
public enum TurnSubStates
{
    Start,
    Action,
    InputWait,
    Over,
}
