/*
 * On start, forces the linked ChangeToggle into its enabled state.
 */
using UnityEngine;

public class BtnDesignDebug : MonoBehaviour {
	public ChangeToggle toggle;

	private void Start() {
		toggle.Init(true);
	}

	private void Update() {
	}
}
