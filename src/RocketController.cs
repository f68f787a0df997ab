using UnityEngine;

public class RocketController : MonoBehaviour {
	public bool OverrideDamage;
	public float damage;

	public void fire () {
		Shoot(transform, damage);
	}

	public void fire (Transform target) {
		transform.LookAt(target);
		fire();
	}

	public void fireBullets () {
		fire();
	}

	// The first collider along the muzzle's forward takes the damage, if it has health.
	public static void Shoot (Transform muzzle, float damage) {
		RaycastHit hit;
		if (Physics.Raycast(muzzle.position, muzzle.forward, out hit)) {
			HealthController health = hit.collider.GetComponentInChildren<HealthController>();
			if (health != null)
				health.getHitWithDamage(damage);
		}
	}
}
