/*
 * Swaps two objects so only one is active: Init and WindowPress1 set one state, and WindowPress2
 * sets the opposite.
 */
using UnityEngine;


public class CellPhonePressEvent : MonoBehaviour
{
	public GameObject input_passward_off;
	public GameObject input_angin_off;


	public void Init()
	{
		input_passward_off.SetActive(false);
		input_angin_off.SetActive(true);
	}
	
	public void WindowPress1()
	{
		input_passward_off.SetActive(false);
		input_angin_off.SetActive(true);
	}
	public void WindowPress2()
	{
		input_passward_off.SetActive(true);
		input_angin_off.SetActive(false);
	}
}
