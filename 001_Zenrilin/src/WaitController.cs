/*
 * A plain holder of a settable counter, a label, and cancel and pause flags.
 */
using UnityEngine;

public class WaitController{
	public float counter {get; set;}
	public string label;
	public bool cancel = false;
	public bool pause = false;

	public WaitController(){}
	public WaitController(float counter){
		this.counter = counter;
	}
}
