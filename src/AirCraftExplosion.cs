using UnityEngine;

public class AirCraftExplosion : MonoBehaviour {

	public GameObject explosionPrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	bool demaged;

	HealthController hc;

	float damage1;

	public void activateExplosion(HealthController hcEnemy,float damage)
	{
		// Repeated calls are ignored until disableExplosion clears the flag 4 s later. Damage
		// lands once, 1 s after the first call.
		if(!explosionPrefab.activeInHierarchy && !demaged)
		{
			demaged = true;
			hc = hcEnemy;
			damage1 = damage;
			Invoke("enableExplosion",1f);
			Invoke("disableExplosion",4f);
		}
	}

	public void enableExplosion()
	{
		explosionPrefab.SetActive (true);
		if (hc) {
			hc.getHitWithDamage (damage1);
		}
	}

	public void disableExplosion()
	{
		demaged = false;
		explosionPrefab.SetActive(false);
	}
}
