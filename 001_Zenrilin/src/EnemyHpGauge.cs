/*
 * Extends HPGauge for enemies with a turn counter label that blinks when a turn count is low. It
 * also adds a frame and color chosen by element. The turn object is shown when the player starts
 * waiting and hidden when waiting stops, unless the next state is Formation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHpGauge : HPGauge {
	public UILabel      CountTurn;
	public GameObject   turn;

	public UISprite     frameSprite;
	public Color[]      colorElement;
    public override void Awake() {
        base.Awake();
		Singleton<PlayerTurnController>.Instance.OnPlayerWaitStart += HandleOnPlayerWaitStart;
		Singleton<PlayerTurnController>.Instance.OnPlayerWaitStop += HandleOnPlayerWaitStop;
	}

	public void RefreshCountTurn(int turnCount, bool anim){
		// A count of 1 or less starts the red and white blink, and any higher count stops it and
		// resets the label to white.
		if (turnCount <= 1) {
			StartBlink ();
		} else {
			StopBlink ();
		}
		if (!anim) {
			CountTurn.text = turnCount.ToString ();
		} else {
			StartCoroutine (AnimationCounterTurn (turnCount));
		}
	}

	/// <summary>
	/// Plays the label's UIPlayTween forward, then waits 0.2 seconds before changing the text so
	/// that the new number lands partway through the tween.
	/// </summary>
	public IEnumerator AnimationCounterTurn(int turnCount){
		CountTurn.GetComponent<UIPlayTween> ().Play (true);
		yield return new WaitForSeconds(0.2f);
		CountTurn.text = turnCount.ToString ();
	}

	public void StartBlink(){
		// The coroutine is stopped and started by name because StopCoroutine with a string only
		// stops coroutines started by that same string. Stopping it first keeps a single Blink
		// running.
		StopCoroutine("Blink");
		StartCoroutine("Blink");
	}

	public void StopBlink(){
		StopCoroutine("Blink");
		CountTurn.color = Color.white;
	}

	/// <summary>
	/// Loops until StopBlink or StartBlink stops it, alternating white and red every 0.2 seconds.
	/// </summary>
	IEnumerator Blink(){
		while (true) {
			CountTurn.color = Color.white;
			yield return new WaitForSeconds(0.2f);
			CountTurn.color = Color.red;
			yield return new WaitForSeconds(0.2f);
		}
	}

	public void HideGaugeDie() {
		gameObject.SetActive(false);
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
	
	public void Show() {
		gameObject.SetActive(true);
	}

	/// <summary>
	/// The element number is 1-based: element 2 uses sprite Enemy_gauge_2 and colorElement[1], so
	/// it must run from 1 to colorElement.Length.
	/// </summary>
	public void SetFrameElement(int ellement) {
		this.frameSprite.spriteName = "Enemy_gauge_" + ellement;
		SetColorGauge(colorElement[ellement -1]);
	}

	void HandleOnPlayerWaitStop () {
		if(Singleton<PlayerTurnController>.Instance.GetNextState() != PlayerStates.Formation) {
			HideTurn();
		}
	}

	void HandleOnPlayerWaitStart () {
		ShowTurn();
	}

	public void ShowTurn() {
		turn.SetActive(true);
	}

    public void HideTurn() {
        turn.SetActive(false);
    }
}
