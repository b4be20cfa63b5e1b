/*
 * Displays the current combo count with a punch-scale animation and spawns pooled effects beside
 * it. The label's UI position is converted into the deck camera's world space so that effects line
 * up with the label. HideAnim shrinks the object before deactivating its container. Show resets
 * the scale, so a shrunk object reappears at full size.
 */
using UnityEngine;
using DG.Tweening;

public class ComboNumberUI : Singleton<ComboNumberUI> {
	public GameObject container;
	public UILabel    label;
	public GameObject timmingSpawnerPoint; //to know how to spawn the Timing stamp (!)
	private Vector3   worldPosition;

	private void Awake () {
		this.Hide();
	}

	/// <summary>
	/// Show runs first so that the label is visible before the punch and the effect spawn.
	/// </summary>
	public void RefreshComboNumber(int number) {
		this.Show();
		if (this.label != null) {
			this.label.text = number.ToString();
		}
		this.Anim();
	}

	public void Anim() {
		// Killing the running tween and resetting the scale stops repeated calls from stacking
		// punches and drifting away from scale 1.
		this.transform.DOKill();
		this.transform.localScale = Vector3.one;
		// Punches by 1.1 on every axis for 0.2 seconds, with vibrato 5 and elasticity 1.
		this.transform.DOPunchScale(new Vector3(1.1f, 1.1f, 1.1f), 0.2f, 5, 1f).SetEase(Ease.InOutBack);

		Vector3 screenPos = Singleton<CameraManager>.Instance.UICamera.WorldToScreenPoint (this.label.transform.position); // convert GObj from UIcamera to screen Space
		worldPosition = Singleton<CameraManager>.Instance.deckCamera.ScreenToWorldPoint( screenPos ); // convert GObj from ScreenSpace to world space from deckCamera

		Singleton<EffectPoolManager>.Instance.Spawn(EffectPoolManager.ComboUIEff, this.worldPosition);
	}

	public void Show() {
		// Scale is reset only when the container is inactive, which undoes the 0.01 scale left by
		// HideAnim.
		if (!container.gameObject.activeInHierarchy) {
			this.transform.localScale = Vector3.one;
			this.container.SetActive(true);
		}
	}

	public void Hide() {
		this.container.SetActive(false);
	}

	public void HideAnim() {
		this.transform.DOScale (new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.InCirc).OnComplete (OnCompleteScale);
	}

	public void ShowTiming(ComboTimingType comboTtype) {
		// Any timing type other than good or just falls back to the bad stamp.
		var effectName = EffectPoolManager.ComboBadEff;

		switch (comboTtype) { //pick the right stamp effect
			case ComboTimingType.good:
				effectName = EffectPoolManager.ComboGoodEff;
				break;
			case ComboTimingType.just:
				effectName = EffectPoolManager.ComboJustEff;
				break;
		}
		Singleton<EffectPoolManager>.Instance.Spawn(effectName, Singleton<CameraManager>.Instance.NguitoWorldPosition (this.timmingSpawnerPoint.transform.position));
	}

	private void OnCompleteScale() {
		this.Hide();
	}
}
