/*
 * Alternates battle turns between enemies and the player through a TurnStateMachine. The player
 * turn's start raises OnTurnPlayer, resets the player state and combo and may start auto battle.
 * Its action forwards to PlayerTurnController, and its over callback moves to the enemy turn. The
 * enemy turn's start plays a coroutine that runs first-attack skills or regular enemy actions with
 * timed waits, waits until every enemy is idle, then either ends the battle as a loss or returns
 * to the player turn.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class TurnManager : Singleton<TurnManager>
{
    public bool debug;

    TurnStateMachine<TurnStates> _stateMachine;
    public TurnStateMachine<TurnStates> stateMachine
    {
        get { return _stateMachine; }
    }

    /// <summary>
    /// The wait values are in seconds and are used by the enemy coroutines.
    /// </summary>
    public float waitBetweenEnemyTurn = 0.2f;
    public float waitIfAttack = 0.1f;
    public float waitEnemyTurnStart = 1f;
    public float waitEnemyTurnStop = 0.7f;

    public float waitIfSkillAttack = 5f;
    public float waitIfSkillBetweenEnemyTurn = 1;
    public float waitIfEnemySkillAttack = 2.2f;

    void Awake()
    {
        _stateMachine = new TurnStateMachine<TurnStates>();

        // The enemy state has no action callback; PlayerTurnAction forwards only during
        // PlayerTurn, so it never reaches this null.
        _stateMachine.AddState(TurnStates.EnemyTurn, OnEnemiesTurnStart, null, OnEnemiesTurnOver);

        _stateMachine.AddState(TurnStates.PlayerTurn, OnPlayerTurnStart, OnPlayerTurnAction, OnPlayerTurnOver);
    }

    public delegate void TurnEvent();
    public event TurnEvent OnTurnPlayer;
    public event TurnEvent OnTurnEnemy;

    public TurnStates GetTurnState()
    {
        return _stateMachine.CurrentState;
    }

    public TurnSubStates GetTurSubState()
    {
        return _stateMachine.currentSubState;
    }

    public void TurnOver()
    {
        _stateMachine.TurnOver();
    }

    public void OnEnemiesTurnStart()
    {
        // Both branches raise the event, play the turn effect, show the counter and switch the
        // camera. Only the regular branch checks the enemy count; with no enemies no coroutine
        // starts, so nothing here advances the turn.
        if (CheckEnemyFirstSkill())
        {
            if (OnTurnEnemy != null)
                OnTurnEnemy();
            EnemiesGroupManager.Instance.PlayTurnEffect();
            EnemiesGroupManager.Instance.ShowTurnCounter();
            Singleton<CameraManager>.Instance.SwitchGroupCameraDepth(Singleton<CameraManager>.Instance.enemiesCamera);
            StartCoroutine("ActionFirstAttackEnemies");
        }
        else
        {
            if (OnTurnEnemy != null)
                OnTurnEnemy();
            EnemiesGroupManager.Instance.PlayTurnEffect();
            EnemiesGroupManager.Instance.ShowTurnCounter();
            Singleton<CameraManager>.Instance.SwitchGroupCameraDepth(Singleton<CameraManager>.Instance.enemiesCamera);
            if (EnemiesGroupManager.Instance.entities.Count > 0)
            {
                StartCoroutine("ActionEnemies");
            }
        }
    }

    public bool OnEnemiesFirstAttack()
    {
        // When any enemy has a pending first attack, the enemy turn starts at once and true is
        // returned; otherwise nothing changes.
        if (CheckEnemyFirstSkill())
        {
            _stateMachine.ChangeState(TurnStates.EnemyTurn);
            return true;
        }
        else
        {
            return false;
        }
    }

    bool CheckEnemyFirstSkill()
    {
        // The result is true when an enemy with enemy_first_attack set is found.
        return EnemiesGroupManager.Instance.entities.FirstOrDefault(x =>
        {
            var waveFlg = true;
            return x.entityData.enemy_first_attack == waveFlg;
        });
    }

    IEnumerator ActionFirstAttackEnemies()
    {
        yield return new UnityEngine.WaitForSeconds(waitEnemyTurnStart);
        Singleton<BackgroundManager>.Instance.ChangeColor(Singleton<BackgroundManager>.Instance.colorDuringEnemiesAtk);

        foreach (var en in EnemiesGroupManager.Instance.entities)
        {
            if(en.entityData.enemy_first_attack)
            {
                en.FirstAttackSkill();
                // Clearing the flag makes the skill fire once, and later enemy turns take the
                // regular path.
                en.entityData.enemy_first_attack = false;
                // Animation
                if (en.skillData.id_anim < 2000)
                {
                    yield return new UnityEngine.WaitForSeconds(2.0f);
                }
                else
                {
                    yield return new UnityEngine.WaitForSeconds(4.0f);
                }
            }
        }

        // Checks frame by frame until every enemy is Idle, and only then decides the outcome.
        foreach (var en in EnemiesGroupManager.Instance.entities)
        {
            while (en.GetState() != EntityBase.EntityState.Idle)
            {
                yield return null;
            }
        }
        yield return new UnityEngine.WaitForSeconds(waitEnemyTurnStop);

        Debug.Log("ActionEnemies Start");
        if (DeckGroupManager.Instance.IsGroupDead())
        {
            Debug.Log("ActionEnemies Lose");
            Singleton<BackgroundManager>.Instance.ChangeColor(Singleton<BackgroundManager>.Instance.GetColorRegularBackground());
            Singleton<GameplayController>.Instance.Loose();
        }
        else
        {
            Singleton<BackgroundManager>.Instance.ChangeColor(Singleton<BackgroundManager>.Instance.GetColorRegularBackground());
            // This path enters PlayerTurn directly instead of going through TurnOver.
            _stateMachine.ChangeState(TurnStates.PlayerTurn);
        }
        Debug.Log("ActionEnemies End");
    }

    IEnumerator ActionEnemies()
    {
        yield return new UnityEngine.WaitForSeconds(waitEnemyTurnStart);
        Singleton<BackgroundManager>.Instance.ChangeColor(Singleton<BackgroundManager>.Instance.colorDuringEnemiesAtk);

        foreach (var en in EnemiesGroupManager.Instance.entities)
        {
            // Each enemy's counter drops every turn, and it acts through Ai only when the counter
            // reaches 0.
            en.TurnDecrement();
            bool use_skill_flg = false;
            // Timing with the defaults: a skill with id_anim 2100 waits 2.2 + 1 = 3.2 s, a plain
            // attack waits 0.1 + 0.2 = 0.3 s, and a counter that is not zero waits 0.2 s.
            if (en.turnCounter == 0)
            {
                use_skill_flg = en.Ai();
                if (use_skill_flg)
                {
                    // Animation
                    if (en.skillData.id_anim < 2000)
                    {
                        yield return new UnityEngine.WaitForSeconds(2.0f);
                    }
                    else
                    {
                        yield return new UnityEngine.WaitForSeconds(waitIfEnemySkillAttack);
                    }
                }
                else
                {
                    yield return new UnityEngine.WaitForSeconds(waitIfAttack);
                }
            }
            // 少しタメを作る
            if (use_skill_flg)
            {
                yield return new UnityEngine.WaitForSeconds(waitIfSkillBetweenEnemyTurn);
            }
            else
            {
                yield return new UnityEngine.WaitForSeconds(waitBetweenEnemyTurn);
            }
        }

        foreach (var en in EnemiesGroupManager.Instance.entities)
        {
            while (en.GetState() != EntityBase.EntityState.Idle)
            {
                yield return null;
            }
        }
        yield return new UnityEngine.WaitForSeconds(waitEnemyTurnStop);

        Debug.Log("ActionEnemies Start");
        if (DeckGroupManager.Instance.IsGroupDead())
        {
            Debug.Log("ActionEnemies Lose");
            Singleton<BackgroundManager>.Instance.ChangeColor(Singleton<BackgroundManager>.Instance.GetColorRegularBackground());
            Singleton<GameplayController>.Instance.Loose();
        }
        else
        {
            Singleton<BackgroundManager>.Instance.ChangeColor(Singleton<BackgroundManager>.Instance.GetColorRegularBackground());
            // TurnOver marks the sub-state Over and runs OnEnemiesTurnOver, which starts the
            // player turn.
            _stateMachine.TurnOver();
        }
        Debug.Log("ActionEnemies End");
    }

    public void OnEnemiesTurnOver()
    {
        _stateMachine.ChangeState(TurnStates.PlayerTurn);
    }

    public void PlayerTurnStart()
    {        
        _stateMachine.ChangeState(TurnStates.PlayerTurn);
    }

    public void PlayerTurnAction()
    {
        // The call is ignored outside the player turn; otherwise the sub-state becomes Action and
        // PlayerAction runs.
        if (_stateMachine.CurrentState == TurnStates.PlayerTurn)
        {
            _stateMachine.TurnAction();
        }
    }

    public void OnPlayerTurnStart()
    {
        if (OnTurnPlayer != null)
            OnTurnPlayer();
        DeckGroupManager.Instance.TargetMarkDisplay();
        DeckGroupManager.Instance.PlayTurnEffect();
        Singleton<CameraManager>.Instance.SwitchGroupCameraDepth(Singleton<CameraManager>.Instance.deckCamera);
        Singleton<BattleDataMining>.Instance.AddTrunCount();
        Singleton<PlayerTurnController>.Instance.ChangePlayerState(PlayerStates.Wait);
        Singleton<PlayerTurnController>.Instance.comboController.ComboInit();
        // The auto battle loop ends at once if the button's collider is disabled when it starts.
        if (Singleton<ActionButton>.Instance.autobattle)
        {
            Singleton<ActionButton>.Instance.StartAutoBattle();
        }
    }

    public void OnPlayerTurnAction()
    {
        Singleton<PlayerTurnController>.Instance.PlayerAction();
    }
    /// <summary>
    /// Reached through TurnOver during the player turn.
    /// </summary>
    public void OnPlayerTurnOver()
    {
        _stateMachine.ChangeState(TurnStates.EnemyTurn);
    }
}
