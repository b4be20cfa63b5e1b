/*
 * Runs the rise and fall of an entity hit during a combo as a state machine. Attacked sets a
 * clamped target height and enters up. Each state tweens the entity's body, plays a combo
 * animation and, when the tween finishes, enters the next state: up leads to down, then floor,
 * which plays a landing animation and a smoke effect. Stop handlers kill the body's tweens, so a
 * tween from a state that has been left cannot fire its completion later.
 */
using UnityEngine;
using DG.Tweening;

public class ComboAnimController : MonoBehaviour {
	public enum ComboAnimStates
	{
		wait,
		up,
		upStand,
		down,
		bounce,
		floor,
		die
	}
	public ActionStateMachine<ComboAnimStates> stateMachine;
	EntityBase _entity;
	float heightUp;
	float timeMoveUp; // TimeMoveUp
	float timeMoveDown; // TimeMoveDown

	
	#region Monobehaviour Functions
	
	void Awake()
	{
		_entity = GetComponentInParent<EntityBase>();
		stateMachine = new ActionStateMachine<ComboAnimStates>();
		stateMachine.AddState(ComboAnimStates.wait, OnStartWait, OnActionWait);
		stateMachine.AddState(ComboAnimStates.up, OnStartUp, OnActionUp, null , OnStopUp);
		stateMachine.AddState(ComboAnimStates.upStand, OnStartUpStand, OnActionUpStand, null , OnStopUpStand);
		stateMachine.AddState(ComboAnimStates.down, OnStartDown, OnActionDown, null, OnStopDown);
		stateMachine.AddState(ComboAnimStates.floor, OnStartFloor);
	}

	#endregion

	public ComboAnimStates GetComboAnimSate()
	{
		return stateMachine.CurrentState;
	}

	float GetSpeedByHeight(float speed , float distance)
	{
		// Returns a tween duration proportional to distance: up_speed is the time for a full
		// HEIGHTLIMIT travel, so half that distance takes half that time.
		return speed * distance / ComboController.HEIGHTLIMIT;
	}

	#region State Functions
	public void Attacked(float senderforce){ 
		// The target is the current height plus the force, clamped to 0..HEIGHTLIMIT; the rise
		// time uses only the distance still to cover.
		heightUp = LimitHeight(_entity.bodyController.transform.localPosition.y + senderforce);
		var distance = heightUp - _entity.bodyController.transform.localPosition.y ;
		timeMoveUp =  GetSpeedByHeight(_entity.entityData.up_speed , distance);
		stateMachine.ChangeState(ComboAnimStates.up);
	}

	public void WaitState()
	{
		stateMachine.ChangeState(ComboAnimStates.wait);
	}

	void OnStartWait(){
	}

	void OnActionWait(){
	}

	void OnStartUp(){
		_entity.bodyController.smokeTrail.SetActive(true);
		_entity.entityAnimController.Combo(1);
		_entity.bodyController.transform.DOLocalMoveY(heightUp, timeMoveUp).OnComplete(UpMotionComplete).SetEase (PlayerTurnController.Instance.comboController.easeTypeUP);
	}

	void OnActionUp(){
		
	}

	void OnStopUp(){
		_entity.bodyController.transform.DOKill();
		_entity.bodyController.smokeTrail.SetActive(false);
	}

	void UpMotionComplete()
	{
		stateMachine.ChangeState(ComboAnimStates.down);
	}
	void OnStartUpStand()
	{
		// A zero-delay Invoke moves the switch to down out of the enter handler; OnStopUpStand
		// cancels it if the state is left first.
		Invoke ("UpStandComplete", 0);
	}

	void OnActionUpStand() {}

	void OnStopUpStand()
	{
		CancelInvoke("UpStandComplete");
	}

	void UpStandComplete()
	{
		stateMachine.ChangeState(ComboAnimStates.down);
	}
	
	void OnStartDown(){
		_entity.entityAnimController.Combo(3);
		var distance = _entity.bodyController.transform.localPosition.y;
		// The fall uses the same up_speed scale, covering the current height down to 0.
		timeMoveDown = GetSpeedByHeight (_entity.entityData.up_speed , distance);
		_entity.bodyController.transform.DOLocalMoveY(0, timeMoveDown).OnComplete(DownMotionComplete).SetEase (PlayerTurnController.Instance.comboController.easeTypeDown);;
	}
	
	void OnActionDown(){
		
	}
	
	void OnStopDown(){
		_entity.bodyController.transform.DOKill();
	}

	void DownMotionComplete () {
		stateMachine.ChangeState(ComboAnimStates.floor);
	}

	void OnActionFloor () {
	}
	#endregion

	void OnStartFloor()
	{
		_entity.entityAnimController.Combo(4);

		var particleName = EffectPoolManager.effSmokeEnd;
		// body_type 3 spawns the boss smoke variant instead.
		if(_entity.entityData.body_type == 3)
		{
			particleName = EffectPoolManager.effSmokeEndBoss;
		}

		Singleton<EffectPoolManager>.Instance.Spawn(particleName, this.transform.position);
	}

	float LimitHeight(float addedHeight){
		float result;
		if(addedHeight >= ComboController.HEIGHTLIMIT)
		{
			result = ComboController.HEIGHTLIMIT;
		}
		else
		{
			result = addedHeight;
		}
		result = Mathf.Max(0 , result);
		return result;
	}
}
