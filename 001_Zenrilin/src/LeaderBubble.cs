/*
 * Shows the leader bubble while the player waits and hides it when waiting stops, except before
 * Formation. Awake subscribes to both events before hiding the bubble, so it starts hidden.
 */
using UnityEngine;
using DG.Tweening;

public class LeaderBubble : MonoBehaviour {
	private void Awake() {
		Singleton<PlayerTurnController>.Instance.OnPlayerWaitStart += HandleOnPlayerWaitStart;
		Singleton<PlayerTurnController>.Instance.OnPlayerWaitStop += HandleOnPlayerWaitStop;
		Hide();
	}
	void HandleOnPlayerWaitStop () {
		if (Singleton<PlayerTurnController>.Instance.GetNextState () != PlayerStates.Formation) {
			Hide ();
		}
	}
	
	void HandleOnPlayerWaitStart () {
		Show ();
	}

	public void Show() {
		gameObject.SetActive(true);
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
