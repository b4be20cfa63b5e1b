using System;

using System.Collections.Generic;


/// <summary>
/// The same label-keyed machine as ActionStateMachine without an action callback or NextState, with
/// every callback optional. ChangeState runs the old state's stop callback, then the new state's
/// start callback, and Update forwards to the current state.
/// </summary>
public sealed class StateMachine<TLabel>
{
    readonly Dictionary<TLabel, State> stateDictionary;

    public TLabel CurrentState { get; private set; }

    State currentState;

    public StateMachine()
    {
        this.stateDictionary = new Dictionary<TLabel, State>();
    }

    public void AddState(TLabel label, Action OnStart = null, Action OnUpdate = null, Action OnStop = null)
    {
        // Adding a label again overwrites its earlier callbacks.
        this.stateDictionary[label] = new State(OnStart, OnUpdate, OnStop);
    }

    public void ChangeState(TLabel newState)
    {
        // Stop runs before the lookup, so an unknown label throws only after the old state has
        // been stopped.
        if (this.currentState != null && this.currentState.OnStop != null)
        {
            this.currentState.OnStop();
        }

        this.currentState = this.stateDictionary[newState];
        this.CurrentState = newState;

        if (this.currentState.OnStart != null)
        {
            this.currentState.OnStart();
        }
    }

    public void Update()
    {
        // Update does nothing before the first ChangeState.
        if (this.currentState != null && this.currentState.OnUpdate != null)
        {
            this.currentState.OnUpdate();
        }
    }

    private class State
    {
        public readonly Action OnStart;
        public readonly Action OnUpdate;
        public readonly Action OnStop;


        public State(Action OnStart, Action OnUpdate, Action OnStop)
        {
            this.OnStart = OnStart;
            this.OnUpdate = OnUpdate;
            this.OnStop = OnStop;
        }
    }
}
