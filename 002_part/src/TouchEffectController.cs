/*
 * Plays particle effects for pointer input: a press restarts a touch burst at the pointer's world
 * position and starts a swipe trail, the trail tracks the pointer while held, and release stops
 * it.
 */
using UnityEngine;

public class TouchEffectController : MonoBehaviour {
	public ParticleSystem particleTouch;
	public ParticleSystem particleSwipe;


	private ParticleSystem[] pstouch;
	private bool follow =false;
	void Awake(){
		// The returned array also includes particleTouch itself, so the loops below stop and play
		// it too.
		pstouch = particleTouch.GetComponentsInChildren<ParticleSystem>();
		particleSwipe.Stop();
		particleTouch.Stop();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetButtonDown("Fire1")){
			follow = true;
			particleTouch.transform.position = camera.ScreenToWorldPoint(Input.mousePosition);
			ActivateEffect();
			// A release during pause may have deactivated this object, so it is re-enabled first.
			particleSwipe.gameObject.SetActive(true);
			particleSwipe.Play();
		}
		if(Input.GetButtonUp("Fire1")){
			follow = false;
			particleSwipe.Stop();
			// hack to disable the autodisable feature when paused
			if (Time.timeScale == 0)
				particleSwipe.gameObject.SetActive(false);
		}
		if(follow){
			particleSwipe.transform.position = camera.ScreenToWorldPoint(Input.mousePosition);
		}
	}

	private void ActivateEffect(){
		// Stopping every system before playing makes each press restart the burst, even if one is
		// still running.
		DeactivateTouchEffect();
		particleTouch.Stop();
		particleTouch.Play();
		foreach(ParticleSystem ps in pstouch){
			ps.Play();
		}
	}

	private void DeactivateTouchEffect(){
		foreach(ParticleSystem ps in pstouch){
			ps.Stop();
		}
	}

}
