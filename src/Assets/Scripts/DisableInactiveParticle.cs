/*
 * Hides a particle system's renderer while it has no live particles, checking again after each
 * frame's updates and in the editor. A one-slot buffer is enough because only zero versus nonzero
 * matters.
 */
using UnityEngine;


[ExecuteInEditMode]
public class DisableInactiveParticle : MonoBehaviour {

	private ParticleSystem.Particle[] unused = new ParticleSystem.Particle[1];
	
	void Awake () {
		GetComponent<ParticleSystemRenderer>().enabled = false;
	}
	
	void LateUpdate () {
		GetComponent<ParticleSystemRenderer>().enabled = GetComponent<ParticleSystem>().GetParticles(unused) > 0;
	}
}
