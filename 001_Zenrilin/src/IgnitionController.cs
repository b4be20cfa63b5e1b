/*
 * On Awake, looks up the FWObject GameObject and initializes its ConnectionController.
 */
using UnityEngine;

public class IgnitionController : MonoBehaviour
{
	
	void Awake()
	{
		var connector = GameObject.Find("FWObject").GetComponent<ConnectionController>();
		connector.Initialize();
	}
}
