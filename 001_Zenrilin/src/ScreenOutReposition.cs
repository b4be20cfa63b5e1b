/*
 * Saves the target's local position and moves it far off screen. After the frame ends, it
 * deactivates the target, reactivates it on the next frame, and then restores the saved position.
 */
using UnityEngine;
using System.Collections;

public class ScreenOutReposition : MonoBehaviour {

		[SerializeField]
		private GameObject repositionObject;

		Vector3 localPosition;

		public void Reposition() {

				// The error is only logged, and execution continues.
				if (repositionObject == gameObject) {
						Debug.LogError ("ScreenOutReposition Error The same object.");
				}

				localPosition = repositionObject.transform.localPosition;
				repositionObject.transform.localPosition = new Vector3 (10000f, 10000f, 10000f);

				StartCoroutine (RepositionCoroutine ());
		}

		IEnumerator RepositionCoroutine() {

				yield return new WaitForEndOfFrame();

				repositionObject.SetActive (false);

				yield return null;

				repositionObject.SetActive (true);

				repositionObject.transform.localPosition = localPosition;
		}
}
