// Stand-in for iTween (tweening library): ShakeRotation only, a component that shakes its object's local rotation then puts it back.
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 amount, rest;
	float time;

	public static void ShakeRotation (GameObject target, Vector3 amount, float time) {
		iTween other = target.GetComponent<iTween>();
		Vector3 rest = other != null ? other.rest : target.transform.localEulerAngles;
		iTween shake = target.AddComponent<iTween>();
		shake.amount = amount;
		shake.time = time;
		shake.rest = rest;
	}

	void Update () {
		time -= Time.deltaTime;
		if (time <= 0) {
			transform.localEulerAngles = rest;
			Destroy(this);
			return;
		}
		transform.localEulerAngles = rest + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
	}
}
