/*
 * Plain mutable record of one battle's statistics, filled by BattleDataMining and read by its KPI
 * export.
 */
using UnityEngine;

public class BattleDatas {
    public int SkillCount;
    public int[] TurnCountByWave;

    public float ClearTime;//討伐時間
    public int MaxCombo;
    public int FinishBlow; //フィニッシュブロー回数
    public int TotalTurnCount;
    public int DeadMonsterNum;

    public int TotalCombo;
    public int MaxDamage;
    public int TotalDamege;
}
