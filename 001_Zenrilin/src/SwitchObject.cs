/*
 * Activates the objects that match an index or a name and deactivates all the others; Awake
 * applies the configured initial object by its name.
 */
using UnityEngine;

public class SwitchObject : MonoBehaviour{
	public GameObject[] objects;

	[SerializeField] private GameObject InitActiveObject;

	public void Awake() {
		if(InitActiveObject != null) {
			SetActive(InitActiveObject.name);
		}
	}

	public void SetActive(int index) {
		for(int i=0; i<objects.Length; i++) {
			// An index outside the array deactivates every object.
			objects[i].SetActive(i == index); 
		}
	}
	
	public void SetActive(string name) {
		for(int i=0; i<objects.Length; i++) {
			objects[i].SetActive(objects[i].name == name);
		}
	}
}
