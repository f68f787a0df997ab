/*
 * Fires an instant ray shot along its forward, dealing its damage.
 */
using UnityEngine;

public class GunController : MonoBehaviour {
	public float damage;

	public void fire () {
		RocketController.Shoot(transform, damage);
	}
}
