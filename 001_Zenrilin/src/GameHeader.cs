/*
 * Writes the wave counter as current/max, for example 3/5.
 */
using UnityEngine;
using DG.Tweening;

public class GameHeader : MonoBehaviour {
    public UILabel floorLabel;

    public void RefreshWave(int currentWave, int maxWave) {
		floorLabel.text = currentWave + "/" + maxWave;
    }
}
