/*
 * Labels a set of states, each with optional start and stop callbacks, and switches between them,
 * running the old state's stop callback before the new one's start callback.
 */
using System;
using System.Collections.Generic;

public class GameplayStateMachine<TLabel> {
	private readonly Dictionary<TLabel, State>	stateDictionary;
	private State								currentState;

	public GameplayStateMachine() {
		stateDictionary	= new Dictionary<TLabel, State>();
	}

	public TLabel CurrentState { get; private set; }

	public void AddState(TLabel label, Action OnStart, Action OnUpdate = null, Action OnStop = null) {
		// Adding an existing label replaces its callbacks.
		stateDictionary[label] = new State(OnStart, OnUpdate, OnStop);
	}

	public void ChangeState(TLabel newState) {
		if (currentState != null && currentState.OnStop != null) {
			// Runs before the new label is looked up, so an unknown label throws after the old
			// stop callback has already run.
			currentState.OnStop();
		}
		currentState	= stateDictionary[newState];
		// Switching to the current label runs its stop and start callbacks again.
		CurrentState	= newState;
		if (currentState.OnStart != null) {
			currentState.OnStart();
		}
	}

	private class State {
		public readonly Action OnStart;
		public readonly Action OnUpdate;
		public readonly Action OnStop;

		public State(Action OnStart, Action OnUpdate, Action OnStop) {
			this.OnStart	= OnStart;
			this.OnUpdate	= OnUpdate;
			this.OnStop		= OnStop;
		}
	}
}
