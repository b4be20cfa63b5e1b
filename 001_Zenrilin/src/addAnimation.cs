using UnityEngine;

public class addAnimation : MonoBehaviour
{
	public GameObject[] effects;
	
	//Use to reset animation and effects
	void OnEnable(){
		// Every effect is hidden again each time the object is enabled. StartEffect then turns
		// effects on one by one.
		foreach(GameObject effect in effects){
			effect.SetActive(false);
		}			
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// rowNumber indexes effects directly, so an out-of-range value throws.
	/// </summary>
	public void StartEffect(int rowNumber){
		effects[rowNumber].SetActive(true);
	}
	
	public void StopEffect(int rowNumber)
	{
		effects[rowNumber].SetActive(false);
	}
	
	public void StopAnimation()
	{
		animation.Stop();            
	}
}
