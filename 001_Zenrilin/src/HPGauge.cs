/*
 * Draws a two-layer health bar. On damage, the top slider jumps to the new health at once and the
 * lower slider catches up later. On healing, the lower slider jumps in the heal color and the top
 * slider catches up. The last health and max health are stored so that, when a catch-up tween
 * finishes, HardRefresh can snap both sliders to the same value. alldamage records whether there
 * is anything to animate. The catch-up runs by itself one second later only when automaticMotion
 * is on; otherwise the Apply methods must be called directly.
 */
using UnityEngine;
using DG.Tweening;

public class HPGauge : MonoBehaviour {
	public bool              showHpNumbers = false;
	public bool              automaticMotion = false;
	public Color             damagedGaugeColor = Color.white;
	public Color             healGaugeColor = Color.white;
	public UISlider          sliderDamageTop;
	public UISlider          sliderDamageDown;
    private UILabel          uiLabel;
    private float            mhp;
    private float            mhpMax;
    /// <summary>
    /// Sums the damage taken since the last completed catch-up, or holds the last heal amount. Any
    /// nonzero value lets the Apply methods run their tween.
    /// </summary>
    private float            alldamage;
    public virtual void Awake() {
        uiLabel = this.GetComponentInChildren<UILabel>();
    }

	public void SetColorGauge(Color color){
		sliderDamageTop.foregroundWidget.color = color;
	}

    /// <summary>
    /// Sets both sliders to hp/maxhp with no animation; for example, 150 of 200 gives 0.75. The
    /// label reads 150/200 when numbers are shown.
    /// </summary>
    public void HardRefresh( float maxhp ,float hp){
        sliderDamageTop.value = hp / maxhp;
		sliderDamageDown.value = hp / maxhp;
        if(showHpNumbers) {
            uiLabel.text = hp + "/" + maxhp;
        }
    }
    public void RefreshRealTimeHpGauge(float maxhp, float hp, float dammage) {
        mhp = hp;
        mhpMax = maxhp;
		sliderDamageDown.foregroundWidget.color = damagedGaugeColor;
        alldamage += dammage;
        sliderDamageTop.value = hp / maxhp;
        if (showHpNumbers) {
			uiLabel.text = hp + "/" + maxhp;
		}
		if (automaticMotion) {
			// Cancelling the pending call first means that with rapid hits the lower gauge moves
			// only one second after the last hit.
			CancelInvoke("ApplyDamageToDownGauge");
			Invoke("ApplyDamageToDownGauge", 1f);
		}
    }

	public void ApplyDamageToDownGauge() {
		if (alldamage != 0) {
			DOTween.Kill (this);
			// Moves the lower slider to the top slider's value over 0.5 seconds; on completion the
			// counter is cleared and both sliders snap to the stored health.
			DOTween.To(x => sliderDamageDown.value = x, sliderDamageDown.value, sliderDamageTop.value, 0.5f)
				.OnComplete(OnCompleteDownGageValue);
		}
	}

	public void OnUpdateDownGageValue(float value) {
		sliderDamageDown.value = value;
	}

	public void RefreshHeal(float maxhp, float hp, float heal) {
		mhp = hp;
		mhpMax = maxhp;
		sliderDamageDown.foregroundWidget.color = healGaugeColor;
		sliderDamageDown.value = hp / maxhp;
		// Replaces the counter instead of adding to it, so only a nonzero heal allows the top
		// gauge to animate.
		alldamage = heal;
		if (showHpNumbers) {
			uiLabel.text = hp + "/" + maxhp;
		}
		if (automaticMotion) {
			Invoke("ApplyHealToTopGauge", 1f);
		}
	}

	public void ApplyHealToTopGauge() {
		if (alldamage != 0) {
			DOTween.Kill (this);
			DOTween.To(x => sliderDamageTop.value = x, sliderDamageTop.value, sliderDamageDown.value, 0.5f)
				.OnComplete(OnCompleteDownGageValue);
		}
	}

	public void OnUpdateTopGageValue(float value) {
		sliderDamageTop.value = value;
	}

	public void OnCompleteDownGageValue() {
		alldamage = 0;
        HardRefresh (mhpMax, mhp);
    }

	/// <summary>
	/// Projects the enemy's world position to the screen through the enemies camera, sets depth to
	/// zero, and converts it back through the UI camera to place the gauge over the enemy.
	/// </summary>
	public void Setposition(Vector3 position){
		Vector3 screenPos;
		Vector3 uiPos;
		screenPos = Singleton<CameraManager>.Instance.enemiesCamera.WorldToScreenPoint (position);
		screenPos.z = 0;
		uiPos = Singleton<CameraManager>.Instance.UICamera.ScreenToWorldPoint (screenPos);
		this.transform.position = uiPos;
	}
}
