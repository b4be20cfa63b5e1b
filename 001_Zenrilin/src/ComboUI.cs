/*
 * Drives the combo timer gauge, the time label and the finish-blow gauge. Show and Hide play the
 * ComboUiOn and ComboUiOff animations. Show also clears the finish-blow gauge, and Hide turns off
 * its max effect.
 */
using UnityEngine;
using DG.Tweening;

public class ComboUI : Singleton<ComboUI> {
	public UIProgressBar comboTimeGauge;
	public UILabel       timeLabel;
	public GameObject    comboUIgo;
	public UIProgressBar finishBlowGauge;
	public GameObject    fbMaxEffect;

	private Animation    anim;

	private void Awake () {
		this.anim = this.GetComponent<Animation>();

		this.Deactivate();
		this.finishBlowGauge.value = 0;
		this.fbMaxEffect.SetActive(false);
	}

	public void RefreshTimeUI(float time, float gaugeValue){
		// Negative time is clamped to zero, so the label prints 0.00 instead of a negative value,
		// and it always shows two decimals.
		float displayTime = Mathf.Max (time, 0f);

		this.comboTimeGauge.value = gaugeValue;
		this.timeLabel.text = displayTime.ToString ("F2");
	}

	public void RefreshFinishBlowGauge(int currentCombo, int maxCombo){
		float  currentValue = this.finishBlowGauge.value;

		// Tweens from the current value to currentCombo/maxCombo over 0.2 seconds; for example, 15
		// of 20 moves the gauge to 0.75.
		DOTween.To(x => this.finishBlowGauge.value = x, currentValue, (float)currentCombo / (float)maxCombo, 0.2f)
			.SetEase(Ease.InQuart);

		var value = (float)currentCombo / (float)maxCombo;

		// The max effect turns on at a ratio of 1 or more, such as 20 of 20. It is turned off only
		// by Hide or Awake.
		if (value >= 1f) {
			this.fbMaxEffect.SetActive (true);
		}
	}

	public void Show() {
		this.anim.Play("ComboUiOn");
		this.finishBlowGauge.value = 0;
		this.Activate();
	}

	public void Hide() {
		this.anim.Play("ComboUiOff");
		this.fbMaxEffect.SetActive (false);
	}

	public void Activate() {
		comboUIgo.gameObject.SetActive(true);
	}

	public void Deactivate() {
		comboUIgo.gameObject.SetActive(false);
	}
}
