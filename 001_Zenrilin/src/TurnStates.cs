/// <summary>
/// バトルのターン（TurnStateMachineのラベル）
/// </summary>
public enum TurnStates
{
    PlayerTurn,
    EnemyTurn,
}
