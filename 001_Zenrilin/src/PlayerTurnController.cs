/*
 * Singleton component that runs the player's turn through an ActionStateMachine keyed by
 * PlayerStates. Awake registers six states, passing null for any callback a state does not need.
 * Update advances the machine each frame, and PlayerAction sends player input to the current
 * state. The start and stop callbacks raise public events so that other components can react to
 * the wait, skill and combo phases. While in Wait, the UI camera depth is changed.
 */
using UnityEngine;

public class PlayerTurnController : Singleton<PlayerTurnController> {

	public delegate void PlayerControllerEvent();
	public event PlayerControllerEvent OnPlayerWaitStart;
	public event PlayerControllerEvent OnPlayerWaitStop;
	public event PlayerControllerEvent OnPlayerSkillStart;
	public event PlayerControllerEvent OnPlayerSkillStop;
	public event PlayerControllerEvent OnPlayerComboStop;

	private ActionStateMachine<PlayerStates> _stateMachine;

	public FeverUI feverUI;
	public ComboController comboController;
	public FeverComboController feverComboController;
	public bool debug= false;

	void Awake()
	{
		_stateMachine = new ActionStateMachine<PlayerStates>();
		// All states must be registered here before Update or PlayerAction call into the machine.
		_stateMachine.AddState(PlayerStates.Wait, OnWaitStart, OnWaitAction, null, OnwaitStop);
		_stateMachine.AddState(PlayerStates.PlayCombo, null, OnPlayAction, null, PlayComboStop);
		_stateMachine.AddState(PlayerStates.Skill, OnSkillStart, null, null, OnSkillStop);
		_stateMachine.AddState(PlayerStates.Target, null, null, null, null);
		_stateMachine.AddState(PlayerStates.Formation, OnFormationStart, null, null, null);
		_stateMachine.AddState(PlayerStates.Transition, null, null, null, null);
	}

	void Update()
	{
        _stateMachine.Update();
	}

	public void PlayerAction()
	{
		_stateMachine.Action();
	}

	public void ChangePlayerState(PlayerStates playerState)
	{
		Debug.Log("Chnage to"+ playerState.ToString());
		_stateMachine.ChangeState(playerState);
	}

	public PlayerStates GetState()
	{
		return _stateMachine.CurrentState;
	}

	public PlayerStates GetNextState()
	{
		return _stateMachine.NextState;
	}

	private void OnWaitStart()
	{
		// Each event is checked for null because it may have no subscribers.
		if (OnPlayerWaitStart != null)
			OnPlayerWaitStart();

		// Depth 9 lasts only while in Wait. OnwaitStop restores it through ResetDepth.
		Singleton<InGameUICamera>.Instance.ChangeDepth(9);
	}

	private void OnWaitAction()
	{
		_stateMachine.Action();
	}

	private void OnwaitStop()
	{
		if (OnPlayerWaitStop != null)
			OnPlayerWaitStop();

		Singleton<InGameUICamera>.Instance.ResetDepth();
	}

	private void OnSkillStart()
	{
		if (OnPlayerSkillStart != null)
			OnPlayerSkillStart();
	}

	private void OnSkillStop()
	{
		if (OnPlayerSkillStop != null)
			OnPlayerSkillStop();
	}

	private void OnFormationStart()
	{
	}

	private void OnPlayAction()
	{
		// During PlayCombo, each player action becomes a tap on the combo controller.
		Singleton<PlayerTurnController>.Instance.comboController.PlayerTap();
	}

	private void PlayComboStop()
	{
		if (OnPlayerComboStop!= null)
			OnPlayerComboStop ();
	}

	void OnGUI()
	{
		if(debug)
		{
			// The button appears only when the debug flag is set, and it forces a combo break on
			// the fever combo controller.
			if (GUI.Button(new Rect(0f,300f,100f,50f),"FeverOver"))
			{
				feverComboController.ComboBreak();
			}
		}

	}
}
