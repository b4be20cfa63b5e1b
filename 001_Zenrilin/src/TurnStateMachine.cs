/*
 * A turn-based state machine in which each label has start, action and over callbacks, and a
 * sub-state tracks Start, Action or Over within the current turn. ChangeState enters a state,
 * TurnAction marks the action, and TurnOver ends the turn at most once until the next ChangeState.
 */
using System;
using System.Collections.Generic;

public sealed class TurnStateMachine<TLabel>
{
    readonly Dictionary<TLabel, State> stateDictionary;

    public TLabel CurrentState { get; private set; }
    public TurnSubStates currentSubState { get; private set; }

    State currentState;

    public TurnStateMachine()
    {
        this.stateDictionary = new Dictionary<TLabel, State>();
    }

    public void AddState(TLabel label, Action OnTurnStart, Action OnTurnAction, Action OnTurnOver)
    {
        // ChangeState, TurnAction and TurnOver call these callbacks without null checks.
        this.stateDictionary[label] = new State(OnTurnStart, OnTurnAction, OnTurnOver);
    }

    /// <summary>
    /// No stop callback: leaving a state runs nothing, and the sub-state resets to Start before
    /// OnTurnStart runs.
    /// </summary>
    public void ChangeState(TLabel newState)
    {
        this.currentState = this.stateDictionary[newState];
        this.CurrentState = newState;

        ChangeSubState(TurnSubStates.Start);
        this.currentState.OnTurnStart();
    }

    public void TurnAction()
    {
        // TurnAction has no guard, so repeated calls each run the action callback.
        ChangeSubState(TurnSubStates.Action);

        this.currentState.OnTurnAction();
    }

    public void TurnOver()
    {
        if (currentSubState == TurnSubStates.Over)
        {
            return;
        }
        // Over is set before the callback, so a re-entrant TurnOver during it is ignored; a
        // ChangeState inside the callback resets the sub-state to Start.
        ChangeSubState(TurnSubStates.Over);
        this.currentState.OnTurnOver();
    }

    public void ChangeSubState(TurnSubStates newSubState)
    {
        currentSubState = newSubState;
    }

    private class State
    {
        public readonly Action OnTurnStart;
        public readonly Action OnTurnAction;
        public readonly Action OnTurnOver;

        public State(Action OnTurnStart, Action OnTurnAction, Action OnTurnOver)
        {
            this.OnTurnStart = OnTurnStart;
            this.OnTurnAction = OnTurnAction;
            this.OnTurnOver = OnTurnOver;
        }
    }
}
