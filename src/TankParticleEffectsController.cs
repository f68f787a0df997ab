using UnityEngine;

/// <summary>
/// Plays the particle effect on each hit that leaves health above zero.
/// </summary>
public class TankParticleEffectsController : MonoBehaviour {
	public ParticleSystem _ParticleSystem;

	// Use this for initialization
	void Start () {
		// Stopped at start so the effect only appears after the first hit.
		_ParticleSystem.Stop ();
	}

	void HealthControllerDeathHook () {

	}

	void HealthControllerHitHook () {
		_ParticleSystem.Play ();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
