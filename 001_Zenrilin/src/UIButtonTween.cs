/*
 * Rewinds every UITweener on this object to its start and disables it whenever the object is
 * disabled.
 */
using UnityEngine;


public class UIButtonTween : MonoBehaviour
{
	private void OnDisable()
	{
		UITweener[] tween = this.gameObject.GetComponents<UITweener>();

		foreach (var item in tween)
		{
			item.ResetToBeginning();

			item.enabled = false;
		}
	}
}
