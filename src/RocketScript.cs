/*
 * Each frame it looks lookAhead units ahead. Any hit destroys the rocket and damages the hit
 * object's HealthController, if it has one.
 */
using UnityEngine;

public class RocketScript : MonoBehaviour {
	public float damage = 20f;
	public float lookAhead = 2f;

	void Update () {
		RaycastHit hit;
		if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit, lookAhead)) {
			HealthController health = hit.collider.GetComponentInChildren<HealthController>();
			if (health != null)
				health.getHitWithDamage(damage);
			Destroy(gameObject);
		}
	}
}
