/*
 * Shakes its object's rotation for 0.3 seconds through iTween.
 */
using UnityEngine;

public class CameraEffects : MonoBehaviour {

	public void fireShakeCamera () {
		iTween.ShakeRotation(gameObject, new Vector3(1f, 1f, 0f), 0.3f);
	}
}
