using System;
using System.Collections.Generic;

/// <summary>
/// Finite state machine
/// Don't forget to call Update each frame
/// </summary>
/// <typeparam name="TLabel">Enum used as label for the state</typeparam>
public class ComboStateMachine<TLabel> {
    private readonly Dictionary<TLabel, State> stateDictionary;
    private State currentState;

    public TLabel CurrentState { get; private set; }

    /// <summary>
    /// Simple finite state machine
    /// </summary>
    public ComboStateMachine() {
        stateDictionary = new Dictionary<TLabel, State>();
    }

    /// <summary>
    /// Binds a label to actions
    /// </summary>
    /// <param name="label">Label</param>
    /// <param name="OnStart">Can be null</param>
    /// <param name="OnAction">Can be null</param>
    /// <param name="OnUpdate">Can be null</param>
    public void AddState(TLabel label, Action OnStart, Action OnAction, Action OnUpdate, Action OnPlayerTap) {
        stateDictionary[label] = new State(OnStart, OnAction, OnUpdate, OnPlayerTap);
    }

    /// <summary>
    /// Changes the current state
    /// </summary>
    /// <param name="newState">State to put to</param>
    public void ChangeState(TLabel newState) {
        // Throws KeyNotFoundException for a label that was never added. OnStart runs after the
        // label is switched, so it already sees the new state.
        currentState = stateDictionary[newState];
        CurrentState = newState;

        if (currentState.OnStart != null) {
            currentState.OnStart.Invoke();
        }
    }

    /// <summary>
    /// Calls the action function in the current state
    /// </summary>
    public void Action() {
        // Action and PlayerTap throw NullReferenceException before the first ChangeState. Only
        // Update guards against that case.
        if (currentState.OnAction != null) {
            currentState.OnAction.Invoke();
        }
    }

    public void PlayerTap() {
        if (currentState.OnPlayerTap != null) {
            currentState.OnPlayerTap.Invoke();
        }
    }

    /// <summary>
    /// Calls the update function in the current state
    /// </summary>
    public void Update() {
        if (currentState != null && currentState.OnUpdate != null) {
            currentState.OnUpdate.Invoke();
        }
    }



    private class State {
        public readonly Action OnStart;
        public readonly Action OnAction;
        public readonly Action OnUpdate;
        public readonly Action OnPlayerTap;

        public State(Action OnStart, Action OnAction, Action OnUpdate, Action onPlayerTap) {
            this.OnStart = OnStart;
            this.OnAction = OnAction;
            this.OnUpdate = OnUpdate;
            OnPlayerTap = onPlayerTap;
        }
    }
}
