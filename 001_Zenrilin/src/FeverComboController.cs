/*
 * Fever variant of the combo: taps call FeverAttack without storing charge power, the countdown
 * goes to the fever UI, a break always goes straight to ComboEnd with no finish blow, and the end
 * advances the wave only when the enemy group is dead, with no turn handling.
 */
using UnityEngine;
using System.Collections;

public class FeverComboController : ComboController {
    protected override IEnumerator ComboBreakOverCoroutine() {
        yield return null;
        comboStateMachine.ChangeState(ComboStates.ComboEnd);
    }

    protected override void OnUpdateComboRunning() {
        base.OnUpdateComboRunning();
    }

    protected override void RefreshUI() {
        Singleton<PlayerTurnController>.Instance.feverUI.RefreshTimer(_timerMax - _timer);
    }
    protected override void PlayerTapAttack() {
        DeckGroupManager.Instance.formationController.orderedFormation[_idAttackingPlayer].entityBase.FeverAttack();
        IncrementIdAttackingPlayer();
    }

    protected override IEnumerator ComboEndAnimationOver() {
        if (EnemiesGroupManager.Instance.IsGroupDead()) {
            Singleton<WaveController>.Instance.NextWave();
        }
        yield return null;
    }
}
