/*
 * Gives a pooled effect a lifetime: each time it is enabled it restarts its child particle systems
 * and returns itself to the spawn pool after timer seconds.
 */
using UnityEngine;

public class UnSpawnEffectTimer : MonoBehaviour
{
    private ParticleSystem[] particles;
    public float timer = 1f;

	void Awake ()
    {
        // Particle systems are collected once; ones added as children later are not played or
        // cleared.
        particles = gameObject.GetComponentsInChildren<ParticleSystem>();   
	}
	
	void Start ()
    {
	
	}

    void OnEnable()
    {
        // Scheduled on every enable because pooled objects are re-enabled on reuse instead of
        // created anew.
        Invoke("InvokeUnSpawn", timer);
        foreach (ParticleSystem particle in particles)
        {
            particle.Play();
        }
    }

    void OnDisable()
    {
        // Cancels the pending despawn when the object is disabled early, so an old timer cannot
        // despawn a later reuse.
        CancelInvoke("InvokeUnSpawn");
    }

    void InvokeUnSpawn()
    {
        Singleton<EffectPoolManager>.Instance.spawnPool.Despawn(transform);
        // Clears particles after despawning so the next reuse does not start with leftover
        // particles.
        ResetParticle();
    }

    void ResetParticle()
    {
        foreach (ParticleSystem particle in particles)
        {
            particle.Clear();
        }
    }
}
