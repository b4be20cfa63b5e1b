/*
 * Its members carry no EnumValue data and no explicitly assigned numbers.
 */
namespace SoundConst
{
    /// <summary>
    /// CRIのゲーム変数。メンバ名がそのまま変数名になる
    /// </summary>
    public enum GameVariable
    {
        BattleEffect_ChargeShot,
        BattleResult_WinRate,
    }
}
