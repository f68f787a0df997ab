// Stand-in for the PoolingSystem asset: a pooled object goes back to the pool (deactivated), effects and sounds play their component.
using UnityEngine;

public static class PoolingSystem {
	public static void DestroyAPS (GameObject pooled) { pooled.SetActive(false); }

	public static void PlayEffect (GameObject effect, int particlesAmount) { effect.GetComponent<ParticleSystem>().Play(); }

	public static void PlaySound (GameObject soundSource) { soundSource.GetComponent<AudioSource>().Play(); }
}
