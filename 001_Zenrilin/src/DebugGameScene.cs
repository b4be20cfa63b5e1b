using UnityEngine;

public class DebugGameScene : MonoBehaviour
{
	public GameplayController gpController;
	public GameObject fadeINOutPanel;

	/// <summary>
	/// Debug is set on the assigned controller in Awake and again on the singleton in Start.
	/// </summary>
	void Awake ()
	{
		gpController.debug = true;
	}

	// Use this for initialization
	void Start ()
	{
		fadeINOutPanel.SetActive (false);
		Singleton<GameplayController>.Instance.debug = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
