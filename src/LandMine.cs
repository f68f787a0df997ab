/*
 * Damages the player tank once when it enters this mine's trigger, spawns an explosion at the tank
 * and then disables the collider so it cannot fire again.
 */
using UnityEngine;

public class LandMine : MonoBehaviour {

	public GameObject Explosion;
	private float LandMineDamage =10f;
	// Use this for initialization
	void Start () {

		// Damage grows with the level: level 3 gives 10 and level 6 gives 20.
		LandMineDamage = Constants.Selected_Level/3f * 10f ;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("PlayerTank"))
		{
			other.transform.GetComponent<HealthController>().getHitWithDamage(LandMineDamage);

			Instantiate (this.Explosion, other.transform.position,Quaternion.identity);

			this.collider.enabled = false;
		}
	}

}
