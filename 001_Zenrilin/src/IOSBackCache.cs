/*
 * Deactivates its own GameObject as soon as it awakes.
 */
using UnityEngine;

public class IOSBackCache : MonoBehaviour {

	void Awake () {
		this.gameObject.SetActive(false);
	}
}
