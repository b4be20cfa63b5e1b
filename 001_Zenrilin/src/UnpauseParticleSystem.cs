/*
 * Keeps a particle system moving while Time.timeScale is 0 by advancing it each frame by the real
 * time elapsed since the previous frame.
 */
using UnityEngine;


[RequireComponent(typeof(ParticleSystem))]

public class UnpauseParticleSystem : MonoBehaviour
{

	// The real time at the last frame
	float _timeAtLastFrame;
	ParticleSystem _particleSystem;
	
	float _deltaTime;

	public void Awake()

	{
		_timeAtLastFrame = Time.realtimeSinceStartup;
		_particleSystem = gameObject.GetComponent<ParticleSystem>();

	}
 

	public void Update(){

		_deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
		_timeAtLastFrame = Time.realtimeSinceStartup;

		if (Time.timeScale == 0) {
			_particleSystem.Simulate(_deltaTime, false, false);
			_particleSystem.Play();
		}

	}

}
