/*
 * A generic state machine keyed by label, where each state holds optional start, action, update
 * and stop callbacks. ChangeState runs the old state's stop callback, swaps to the new state and
 * runs its start callback; Action and Update forward to the current state. A label must be added
 * before it is entered.
 */
using System;
using System.Collections.Generic;

public sealed class ActionStateMachine<TLabel>
{
    readonly Dictionary<TLabel, State> stateDictionary;

    public TLabel CurrentState { get; private set; }
    /// <summary>
    /// Set before the old OnStop runs, so a stop callback can read the destination while
    /// CurrentState still holds the old label.
    /// </summary>
    public TLabel NextState { get; private set; }

    State currentState;

    public ActionStateMachine()
    {
        this.stateDictionary = new Dictionary<TLabel, State>();
    }

    public void AddState(TLabel label, Action OnStart, Action OnAction = null, Action OnUpdate = null, Action OnStop = null)
    {
        // Adding the same label again replaces its callbacks.
        this.stateDictionary[label] = new State(OnStart, OnAction, OnUpdate, OnStop);
    }

    public void ChangeState(TLabel newState)
    {
        this.NextState = newState;

        if (this.currentState != null && this.currentState.OnStop != null)
        {
            this.currentState.OnStop();
        }

        // An unregistered label throws KeyNotFoundException here, after the old state's OnStop has
        // already run.
        this.currentState = this.stateDictionary[newState];
        this.CurrentState = newState;

        if (this.currentState.OnStart != null)
        {
            this.currentState.OnStart();
        }
    }

    public void Action()
    {
        // Unlike Update there is no null check on the state, so Action needs a prior ChangeState.
        if (this.currentState.OnAction != null)
        {
            this.currentState.OnAction();
        }
    }

    public void Update()
    {
        if (this.currentState != null && this.currentState.OnUpdate != null)
        {
            this.currentState.OnUpdate();
        }
    }

    private class State
    {
        public readonly Action OnStart;
        public readonly Action OnAction;
        public readonly Action OnUpdate;
        public readonly Action OnStop;


        public State(Action OnStart, Action OnAction, Action OnUpdate, Action OnStop)
        {
            this.OnStart = OnStart;
            this.OnAction = OnAction;
            this.OnUpdate = OnUpdate;
            this.OnStop = OnStop;
        }
    }
}
