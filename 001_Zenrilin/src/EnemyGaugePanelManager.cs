using UnityEngine;

/// <summary>
/// Empty beyond what UIPanelManager provides.
/// </summary>
public class EnemyGaugePanelManager: UIPanelManager {
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
	}
}
