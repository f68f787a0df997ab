/*
 * Plays a delayed explosion that damages a HealthController: activateExplosion stores the target
 * and damage, one second later the effect turns on and deals the damage, and at four seconds it
 * turns off and can be armed again.
 */
using UnityEngine;

public class AirCraftExplosion : MonoBehaviour {

	public GameObject explosionPrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	bool damaged;

	HealthController hc;

	float strikeDamage;

	public void activateExplosion(HealthController hcEnemy,float damage)
	{
		// While armed or visible, further calls are ignored, so a caller that repeats every frame
		// deals damage once per cycle.
		if(!explosionPrefab.activeInHierarchy && !damaged)
		{
			damaged = true;
			hc = hcEnemy;
			strikeDamage = damage;
			Invoke("enableExplosion",1f);
			Invoke("disableExplosion",4f);
		}
	}

	public void enableExplosion()
	{
		explosionPrefab.SetActive (true);
		if (hc) {
			hc.getHitWithDamage (strikeDamage);
		}
	}

	public void disableExplosion()
	{
		damaged = false;
		explosionPrefab.SetActive(false);
	}
}
