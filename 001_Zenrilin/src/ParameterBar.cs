/*
 * Animates a progress bar. Action stops any iTween running on the object, sets the bar to 0 and
 * starts a linear value tween from fromValue to toValue over time seconds. iTween calls UpdateWait
 * by name on each step, and that call writes the value to bar.value.
 */
using System;
using System.Collections;
using UnityEngine;

public class ParameterBar : MonoBehaviour
{
	public UIProgressBar bar;



	public void Action(float fromValue, float toValue, float time = 1.0f)
	{
        iTween.Stop(this.gameObject);
		bar.value = 0;
		var ht = new Hashtable();
		ht.Add("from", fromValue);
		ht.Add("to", toValue);
		ht.Add("time", time);
		ht.Add("easetype", iTween.EaseType.linear);
		// This string must match the UpdateWait method name. iTween finds the callback by name, so
		// renaming the method silently stops the bar from moving.
		ht.Add("onupdate", "UpdateWait");
        iTween.ValueTo(this.gameObject, ht);
	}

	public void UpdateWait(float value)
	{
		bar.value = value;
    }
}
