/*
 * Collects one battle's statistics in a BattleDatas record held by a singleton component. Gameplay
 * code calls the Add methods as skills, combos, finish blows, turns, kills and damage happen;
 * ComboController reports combo lengths when a combo breaks and finish blows when one starts.
 * Damage is summed both over the battle and per wave, and WaveDamege folds each wave's total into
 * the battle's best. BattleKPI copies the totals into SystemManager's quest KPI view model, and
 * Reset starts a fresh record.
 */
using UnityEngine;

public class BattleDataMining : Singleton<BattleDataMining> {
    private BattleDatas _battleDatas;
    public BattleDatas battleDatas { get { return _battleDatas; } }
    /// <summary>
    /// Seconds of scaled frame time added every frame since the component became active;
    /// SetClearTime snapshots it and Reset leaves it running.
    /// </summary>
    private float      _playtimer;

    private void Awake() {
        _battleDatas = new BattleDatas();
    }

    private void Update() {
        _playtimer += Time.deltaTime;
    }

    /// <summary>
    /// Clears the pending wave damage along with the record, so the first wave of a new battle does
    /// not inherit damage from the previous battle.
    /// </summary>
    public void Reset() {
        _battleDatas = new BattleDatas();
        wave_total_demage = 0;
    }

    public void AddSkillCount() {
        _battleDatas.SkillCount++;
    }

    /// <summary>
    /// Keeps the longest combo and the sum of all combos; for example, combos of 5 then 3 give
    /// MaxCombo 5 and TotalCombo 8.
    /// </summary>
    public void AddCombo(int comboNumber) {
        if (comboNumber > _battleDatas.MaxCombo) _battleDatas.MaxCombo = comboNumber; 
        _battleDatas.TotalCombo += comboNumber;
    }

    public void AddFinishBlow() {
        _battleDatas.FinishBlow++;
    }

    public void SetClearTime() {
        _battleDatas.ClearTime = _playtimer;
    }

    public void AddTrunCount() {
        _battleDatas.TotalTurnCount++;
    }

    public void AddBreakMonsterCount() {
        _battleDatas.DeadMonsterNum++;
    }

    /// <summary>
    /// Damage dealt since the last WaveDamege call; AddDamege adds to it and to the battle total
    /// together.
    /// </summary>
    int wave_total_demage = 0;
    public void AddDamege(int damege) {
        wave_total_demage += damege;
        _battleDatas.TotalDamege += damege;
        Debug.Log("_battleDatas.TotalDamege=" + _battleDatas.TotalDamege);
    }

    /// <summary>
    /// Call once at the end of each wave: for example, waves totalling 120 then 80 leave MaxDamage
    /// at 120, and the zeroing here starts the next wave's count.
    /// </summary>
    public void WaveDamege() {
        if (wave_total_demage > _battleDatas.MaxDamage) { _battleDatas.MaxDamage = wave_total_demage;
            Debug.Log("_battleDatas.MaxDamage=" + _battleDatas.MaxDamage);
        }
        wave_total_demage = 0;
    }

    public void BattleKPI() {
        Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.QuestStartId = Singleton<SystemManager>.Instance.masterData.QuestStart.QuestStartId;
        Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.StageId = Singleton<SystemManager>.Instance.selectStage.StageId;
        Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.TurnNum = _battleDatas.TotalTurnCount;
        Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.BreakMonsterNum = _battleDatas.DeadMonsterNum;

        Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.MaxCombo = _battleDatas.MaxCombo;
        Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.TotalCombo = _battleDatas.TotalCombo;

        Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.MaxDamage = _battleDatas.MaxDamage;
        Singleton<SystemManager>.Instance.masterData.UserQuestKpiViewModel.TotalDamage = _battleDatas.TotalDamege;
    }

    public void Log() {

    }
}
