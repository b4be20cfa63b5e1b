/*
 * Updates header labels for wave, drop and milk counts, and turns the pause button's collider on
 * or off. Turning the collider off blocks taps but leaves the button visible.
 */
using UnityEngine;

public class HeaderUI : Singleton<HeaderUI> {	
	public UILabel      waveLabel;
    public UILabel      dropLabel;
    public UILabel      milkLabel;
    public GameObject   pauseButon;
    
    
	public void RefreshWave(int myCurrentWave, int myTotalWave) {
		// Shows the wave as current/total, for example 2/4.
		waveLabel.text = myCurrentWave + "/" + myTotalWave;
	}

	public void RefreshDrop(int dropNumber) {
		dropLabel.text = dropNumber.ToString();
	}

	public void RefreshMilk(int milkNumber) {
		milkLabel.text = milkNumber.ToString();
	}

	public void ActivatePauseButton() {
		pauseButon.collider.enabled = true;
	}

	public void DeactivatePauseButton() {
		pauseButon.collider.enabled = false;
	}
}
