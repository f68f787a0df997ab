/*
 * Tracks hit points for a tagged object and turns each hit into bar updates, sound, smoke and, at
 * zero health, a death sequence. getHitWithDamage is the entry point: it subtracts damage,
 * refreshes the slider and FillerBar, then branches on the tag. Tanks and SAMs die through
 * DelayedDestroy, run 0.2 seconds later, which pays rewards, fires onDeath, strips AI and weapons,
 * throws gun and turret loose and destroys the object after TimeToReclaim. Buildings call
 * TargetBuilding.DestroyBuilding and fire onDeath at once. The slider follows the object on
 * screen, from Update for tanks and SAMs or from a coroutine for buildings.
 */
using UnityEngine;
using System.Collections;
using System;

public class HealthController : MonoBehaviour {

	private Camera MainCameraObject;
	public AudioClip ac;
	//HealthBar
	public GameObject HealthBarSlider;
	public GameObject explosionParticle;
	public GameObject SmokeEffect1;
	public GameObject SmokeEffect2;
	/// <summary>
	/// Starting health captured in Start; it is the denominator of the slider fraction and of the
	/// smoke thresholds.
	/// </summary>
	float totalHealth;
	public float damage = 10f;
	public float health = 100f;

	public FillerBar healthBar;

	public int killGoldValue;
	public GameObject smoke1;
	public GameObject smoke2;

	public float TotalHealth{
		get{
			return totalHealth;
		}
	}

    /// <summary>
    /// Starts as an empty lambda so Invoke needs no null check; listeners are added with +=.
    /// </summary>
    public Action onDeath = () => { };

    // Use this for initialization
    void Start () {
				MainCameraObject = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<Camera>();
				totalHealth = health;
		
	}

	// Update is called once per frame
	void Update () {
		if (gameObject.CompareTag ("EnemyTank") ||
				   gameObject.CompareTag("SAM")) {
			// Places the slider 20 pixels left of the projected position and Screen.height/40
			// above it; with integer division a 1080-pixel screen gives 27 pixels up.
			Vector3 screenPos = MainCameraObject.WorldToScreenPoint (gameObject.transform.position);
			HealthBarSlider.transform.localPosition = new Vector3 (screenPos.x-20,
				                                                       screenPos.y+Screen.height/40, 0);
		}
		}


	public void PositionHealthSlider () {
		// Started by name so the building death branch can stop it with the same string.
		StartCoroutine ("PositionHealthSliderRoutine");
	}

	IEnumerator PositionHealthSliderRoutine () {
		MainCameraObject = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<Camera>();
		// Loops until the object is destroyed and Unity's null check on gameObject turns false,
		// placing the slider at the end of each frame.
		while (gameObject) {
			if (gameObject.CompareTag ("Building")) {
				Vector3 screenPos = MainCameraObject.WorldToScreenPoint (gameObject.transform.position);
				HealthBarSlider.transform.localPosition = new Vector3 (screenPos.x-20,
					screenPos.y+Screen.height/40, 0);
			}
			yield return new WaitForEndOfFrame ();
		}
	}

	public void getHitWithDamage(float damage){
		// Later hits return here, so only the one hit that crosses zero schedules rewards and
		// teardown. Health is not clamped: 5 health and a 10 damage hit leaves -5.
		if (health <= 0) {
			return;
		}
		health -= damage;

		if (HealthBarSlider) {
			// Fraction of the starting health, e.g. 60 of 100 gives 0.6.
			HealthBarSlider.GetComponent<UISlider>().value = health/TotalHealth;
		}

		if (gameObject.CompareTag ("PlayerTank")) {
			FindObjectOfType<Tank3DSoundManager>().Stop (Tank3DSoundManager.Sound.TankFire);
		}

		FindObjectOfType<Tank3DSoundManager>().Play (Tank3DSoundManager.Sound.HitExplosion);

		if (gameObject.CompareTag ("EnemyTank")) {

			if (health <= 0) {
				if (GetComponentInChildren<AIController>().canCallForHelp)
				{
						Debug.Log("calling for help");
						callHelpingNPC();
				}

				if (smoke2){
					smoke2.SetActive(false);
				}
				Instantiate(explosionParticle, transform.position , transform.rotation );

				// DelayedDestroy runs 0.2 seconds later; the tag stays EnemyTank until then.
				Invoke("DelayedDestroy", 0.2f); 

			}
			else if (health <= GetComponentInChildren<AIController>().minHealthForHelp) {
				// Checked before the smoke branches, so a tank at or below minHealthForHelp gets
				// no new smoke from this hit.
				if (GetComponentInChildren<AIController>().canCallForHelp)
				{
						Debug.Log("calling for help");
						callHelpingNPC();
				}
			}
			else if (health <= totalHealth * 0.75f && health > totalHealth * 0.50f) {
				// With totalHealth 100 this covers health in (50, 75]; smoke is made once and
				// parented so it moves with the tank.
				if (smoke1 == null) {
								smoke1 = (GameObject)Instantiate (SmokeEffect1, transform.position, transform.rotation);
								smoke1.transform.parent = this.gameObject.transform;
				}
			}
			else if (health <= totalHealth * 0.50f && health > 0) {
				// Health in (0, 50]: heavier smoke appears, and each such hit schedules another
				// DisableSmoke1 call 4 seconds later.
				if (smoke2 == null) {
								smoke2 = (GameObject)Instantiate (SmokeEffect2, transform.position, transform.rotation);
								smoke2.transform.parent = this.gameObject.transform;
				}
				Invoke("DisableSmoke1", 4.0f);    
						}
		}

		else if (gameObject.CompareTag ("PlayerTank")) {
			if (health <= 0) {
				Instantiate(explosionParticle, transform.position , transform.rotation );
				
				Invoke("DelayedDestroy", 0.2f); 

			}
				} else if (gameObject.CompareTag ("SAM")) {
			if (health <= 0) {
				Instantiate(explosionParticle, transform.position , transform.rotation );
				Invoke("DelayedDestroy", 0.2f); 
				
			}
				} else if (gameObject.CompareTag ("Building")) {
			
			if (health <= 0) {

				GetComponent<TargetBuilding>().DestroyBuilding();

				if (!CompareTag ("PlayerTank")) {
					Constants.currentCash += killCashValue;
					Constants.currentCoin += killGoldValue;
				}

				// StopCoroutine by name only matches coroutines started with the same name string.
				StopCoroutine ("PositionHealthSliderRoutine");
				
				onDeath.Invoke();
			}
		}

		if (healthBar != null) {
			healthBar.updateBar (health);
		} 

		if(health <= 0){
			// SendMessage reaches every script on this object that defines the method;
			// DontRequireReceiver suppresses the error when none does.
			SendMessage("HealthControllerDeathHook",SendMessageOptions.DontRequireReceiver);
		}
		else{
			SendMessage("HealthControllerHitHook",SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Cash added to Constants.currentCash when a non-player object dies.
	/// </summary>
	public int killCashValue = 700;
	void DisableSmoke1 () {
		if (smoke1) {
						smoke1.SetActive (false);
				}
	}

	/// <summary>
	/// Summons every EnemyTank that has canGoForHelp and the chosen batch id (this tank's own, or
	/// batchIdForHelp when helperIsDifferentBatch is set), sending each to the player's position as
	/// it is at that moment.
	/// </summary>
	void callHelpingNPC () {
		GameObject[] robotTanks = GameObject.FindGameObjectsWithTag ("EnemyTank");
		foreach (GameObject r in robotTanks) {
			int batchID = GetComponentInChildren<AIController>().batchId;
			if (GetComponentInChildren<AIController>().helperIsDifferentBatch){
				batchID = GetComponentInChildren<AIController>().batchIdForHelp;
			}
			if (r.GetComponentInChildren<AIController>().canGoForHelp && 
			    r.GetComponentInChildren<AIController>().batchId == batchID){
				Debug.Log(r.name);
				Vector3 destPosition = GameObject.FindGameObjectWithTag ("PlayerTank").transform.position;
				r.GetComponent<NavMeshAgent>().SetDestination(destPosition);
            }
        }
     }

    /// <summary>
    /// Runs once per death via Invoke; onDeath listeners run while the object and its components
    /// still exist.
    /// </summary>
    void DelayedDestroy()
    {
        if (!CompareTag("PlayerTank"))
        {
            Constants.currentCash += killCashValue;
            Constants.currentCoin += killGoldValue;
        }

        onDeath.Invoke();


		if (HealthBarSlider) {
						Destroy (HealthBarSlider);
				}

					if (this.CompareTag("EnemyTank")) {
			// Removing the AI child and the NavMeshAgent stops the wreck from steering or pathing.
			Destroy(transform.FindChild("AIController").gameObject);
			Destroy(GetComponent<NavMeshAgent>());
		}

		for (int i = 0; i < toBlackenOnDeath.Length; i++) {
			for (int j = 0; j < toBlackenOnDeath[i].materials.Length; j++) {
				// Renderer.materials returns per-renderer instances, so only this object's
				// materials turn deadColor.
				toBlackenOnDeath[i].materials[j].color = deadColor;
			}
		}
		// Clearing the tag drops the wreck from the EnemyTank searches in callHelpingNPC and
		// fireAircraft.
		tag = "Untagged";
		
		TankController t = GetComponent<TankController>();
		if (t != null) {
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			if (t.TankTurret != null)
			{
				t.TankTurret.collider.enabled = false;
			}

			ParticleSystem[] ps = GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem particle in ps)
			{
				particle.gameObject.SetActive(false);
			}

			RocketController[] rocketControllers = GetComponentsInChildren<RocketController>();
			foreach (RocketController rocketController in rocketControllers)
			{
				rocketController.gameObject.SetActive(false);
			}
		} else {
			// Objects without a TankController are handled as SAM sites: turret scripts and
			// colliders are disabled and cannons deactivated.
			Tank3DSAMController[] samTurretControllers = GetComponentsInChildren<Tank3DSAMController>();
			foreach(Tank3DSAMController samTurretController in samTurretControllers){
				samTurretController.enabled = false;
				samTurretController.collider.enabled = false;
			}

			Tank3DSAMCannon[] samCannonControllers = GetComponentsInChildren<Tank3DSAMCannon>();
			foreach(Tank3DSAMCannon samCannonController in samCannonControllers){
				samCannonController.Deactivate();
			}
		}

		int min = -10;
		int max = 10;
		int minZ = -10;
		int maxZ = 10;

		// Gun and turret get physics only if they have none yet, then an impulse with random
		// integer x and z from -10 to 9 and the inspector's y.
		if (gun != null && gun.GetComponent<Rigidbody>() == null) {
			gun.AddComponent<Rigidbody>();
			gun.AddComponent<BoxCollider>();
			
			forceVectorGun.Set(UnityEngine.Random.Range(min, max), forceVectorGun.y,
				UnityEngine.Random.Range(minZ, maxZ));
			gun.rigidbody.AddForce(forceVectorGun, ForceMode.Impulse);
		}
		
		if (turret != null && turret.GetComponent<Rigidbody>() == null) {
			turret.AddComponent<Rigidbody>();
			turret.AddComponent<BoxCollider>();
			
			forceVectorTurret.Set( UnityEngine.Random.Range(min, max),forceVectorTurret.y,
				                  UnityEngine.Random.Range(minZ, maxZ));
			turret.rigidbody.AddForce(forceVectorTurret, ForceMode.Impulse);
		}
		
		// The wreck remains for TimeToReclaim, 5 seconds, before the whole object is destroyed.
		StartCoroutine (DestroyAfterTime ());
	}


	public GameObject gun;
	public GameObject turret;
	public Vector3 forceVectorGun;
	public Vector3 forceVectorTurret;
	
	public GameObject[] ObjectsToDisable;
	public Renderer[] toBlackenOnDeath;
	public Color deadColor;

	float TimeToReclaim = 5f;

	IEnumerator DestroyAfterTime() {
		
		yield return new WaitForSeconds (TimeToReclaim);
		Destroy (gameObject);
	}
}
