/*
 * Drives a six-wheeled tracked tank by setting left and right track torque. The public move and
 * turn calls only store speedLeft and speedRight; FixedUpdate writes them to the three wheel
 * colliders per side, scrolls the chain textures and spins the tire meshes from the middle wheels'
 * rpm. The backward flag, refreshed each physics step, reverses steering in moveLeft and
 * moveRight. It also fires rockets and guns through their controllers, rights a player tank that
 * has had no wheel grounded for a while, and sends up to three jets at the nearest enemy tanks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class TankController : MonoBehaviour {

	private const float steerTorque = 1.2f;
	private const float steerBiasHigh = 1.05f;
	private const float steerBiasLow = 1.0f;
	private const float tireDispTorque = 10;
	private const float turretTorque = 0.2f;
	private const float speedMax = 70f;
	private const float NO_WHEEL_LIMIT = 5.0f;

	float currentOffsetYRight = 0;
	float currentOffsetYLeft = 0;

	public WheelCollider leftFront;
	public WheelCollider leftMiddle;
	public WheelCollider leftBack;
	public WheelCollider rightFront;
	public WheelCollider rightMiddle;
	public WheelCollider rightBack;

	public GameObject rightChain;
	public GameObject leftChain;
	public GameObject[] rightTires;
	public GameObject[] leftTires;

	public GameObject TankTurret;
	public RocketController rocketController;
	public GunController gunController;

	public float forwardTorque = 50f;
	private float backwardTorque = 40f;

	private float speedLeft = 0;
	private float speedRight = 0;

	public float chainBias = 0.1f;

	private Vector3 locPosOld;
	private float oldSpeed = 0;

	private float no_Wheel_Time;

	private GameObject[] Tanks;

	private SmoothFollow CameraObject;
	// Use this for initialization
	void Start () {
		CameraObject = FindObjectOfType<SmoothFollow> ();
		locPosOld = this.transform.localPosition;

		// Overwrites the field's initial 40: forwardTorque 50 gives about 33.3.
		backwardTorque = forwardTorque * 2 / 3;

		speedLeft = 0;
		speedRight = 0;

		backward = false;
		currentOffsetYRight = 0;
		currentOffsetYLeft = 0;

		// Unless the rocket overrides it, rocket damage comes from the HealthController on this
		// same object.
		if (!rocketController.OverrideDamage) {
			rocketController.damage = gameObject.GetComponent<HealthController>().damage;
		}
	}
	
	public void setIdle(){
		speedLeft = 0;
		speedRight = 0;
	}
	/// <summary>
	/// turnAngle ends as hull yaw minus turret yaw in the range -180 to 180; turretYaw is zeroed
	/// before the comparisons.
	/// </summary>
	public void followTurret(){
		
		// Both yaws are brought into [0, 360); hull 10 and turret 350 give -340, which wraps to 20
		// below.
		float turnAngle = (transform.rotation.eulerAngles.y + 360) % 360;
		float turretYaw = (TankTurret.transform.rotation.eulerAngles.y + 360) % 360;
		turnAngle = turnAngle - turretYaw;
		turretYaw -= turretYaw;
		
		if (turnAngle < -180.0f) turnAngle += 360.0f;
		if(turnAngle > 180.0f) turnAngle -= 360.0f;
		
		// Within 5 degrees (NO_WHEEL_LIMIT used as a tolerance) it drives straight; otherwise the
		// tracks counter-rotate to turn the hull toward the turret.
		if (turretYaw + NO_WHEEL_LIMIT > Mathf.Abs(turnAngle)){
			moveForward();
		}else
			if( turnAngle > turretYaw){
			speedLeft = -forwardTorque * steerTorque * steerBiasLow;
			speedRight = forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		} else
				if(turnAngle < turretYaw){
						speedLeft = forwardTorque * steerTorque * steerBiasHigh;
						speedRight = -forwardTorque * steerTorque * steerBiasLow;
				}
	}
	public void moveForward(){
		speedLeft = forwardTorque;
		speedRight = forwardTorque;
	}
	
	public void moveBackward(){
		speedLeft = -backwardTorque;
		speedRight = -backwardTorque;
	}
	
	public void moveLeft(){
		if (backward == false) {
			// At forwardTorque 50: left -60, right 50 × 1.2 × 1.05 × 1.1 ≈ 69.3.
			speedLeft = -forwardTorque * steerTorque * steerBiasLow;
			speedRight = forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		} else {
			speedLeft = forwardTorque * steerTorque * steerBiasLow;
			speedRight = -forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		}
	}
	
	public void moveRight(){

		if (backward == false) {
						// At forwardTorque 50: left 63, right -60; the signs swap when backward is
						// set.
						speedLeft = forwardTorque * steerTorque * steerBiasHigh;
						speedRight = -forwardTorque * steerTorque * steerBiasLow;
				} else {
						speedLeft = -forwardTorque * steerTorque * steerBiasHigh;
						speedRight = forwardTorque * steerTorque * steerBiasLow;
				}
	}


	public void turnTurretLeft(){
		// Rotates 0.2 degrees per call about the turret's local y, so a held key turns at a rate
		// that depends on frame rate.
		TankTurret.transform.Rotate(new Vector3(0,-turretTorque, 0));
	}
	
	public void turnTurretRight(){
		TankTurret.transform.Rotate(new Vector3(0,turretTorque, 0));
	}
	
	public void fireRocket(){
		if (this.gameObject.CompareTag ("PlayerTank")) {
			FindObjectOfType<Tank3DSoundManager>().Play (Tank3DSoundManager.Sound.TankFire);
		}
		RaycastHit hit;
		Vector3 raycastPoint = new Vector3 (0, 0, 100.0f);
		raycastPoint = this.rocketController.transform.TransformDirection (raycastPoint);
		Debug.DrawLine (this.rocketController.transform.position, raycastPoint * 1000);

			// With one enemy left it raycasts along the rocket's forward and logs when the hit
			// enemy would drop to zero; the rocket fires either way.
			if (FindObjectOfType<Tank3DLevelController>().RemainingEnemies() == 1)
			{
				if (Physics.Raycast(rocketController.transform.position, raycastPoint, out hit)) {

								if (hit.collider.CompareTag ("EnemyTank") || hit.collider.CompareTag ("SAM")) {
										if (hit.collider.GetComponentInChildren<HealthController>().health - this.rocketController.damage <= 0) {
												print (hit.collider.name);
												Debug.Log ("{{{{{{{{{{{{{{{{{{{{{KILLSHOT}}}}}}}}}}}}}}}}}}}}}");
										}
								}
						}
		}
		rocketController.fire();
	}

	public void fireGunBullets(){
		if (this.gameObject.CompareTag ("PlayerTank")) {
			FindObjectOfType<Tank3DSoundManager>().Play (Tank3DSoundManager.Sound.GunFire);
		}

		RaycastHit hit;
		Vector3 raycastPoint = new Vector3(0, 0, 100.0f);
		raycastPoint = gunController.transform.TransformDirection(raycastPoint);
		Debug.DrawLine(gunController.transform.position, raycastPoint * 1000);
		
		gunController.fire();
	}

	private IEnumerator KillShot () {
		return null;
	}

	 
	public void FireRocket(RocketController controller, Transform player) {
		controller.fire(player);	
	}

	public void FireCannon() {
		rocketController.fireBullets();	
	}

	bool backward = false;

	void Update()
	{
		// Only the player tank self-rights: after 5 seconds with no wheel grounded it is lifted 1
		// unit and its pitch and roll cleared, keeping yaw.
		if (this.CompareTag ("PlayerTank")) {
			if (leftFront.isGrounded || leftMiddle.isGrounded || leftBack.isGrounded ||
				rightFront.isGrounded || rightMiddle.isGrounded || rightBack.isGrounded) {
				no_Wheel_Time = 0.0f;
			} else {
				no_Wheel_Time += Time.deltaTime;
				if (no_Wheel_Time >= NO_WHEEL_LIMIT) {
					transform.Translate (0, 1, 0, Space.World);
					transform.rotation = Quaternion.Euler (0, transform.rotation.eulerAngles.y, 0);
					no_Wheel_Time = 0;
				}
			}
		}
	}

	void FixedUpdate () {
		// Halving changes the stored speeds, so it compounds each step while above 70 rpm until a
		// move call sets them again.
		if (Mathf.Abs(rightMiddle.rpm) > speedMax || Mathf.Abs(leftMiddle.rpm) > speedMax) {
			speedLeft /= 2;
			speedRight /= 2;
		}
		
		leftFront.motorTorque = speedLeft;
		leftMiddle.motorTorque = speedLeft;
		leftBack.motorTorque = speedLeft;

		rightFront.motorTorque = speedRight;
		rightMiddle.motorTorque = speedRight;
		rightBack.motorTorque = speedRight;

		// Scrolls by -rpm × deltaTime × chainBias: -100 rpm over 0.02 s with bias 0.1 adds 0.2.
		currentOffsetYLeft += -leftMiddle.rpm * Time.deltaTime * chainBias;
		if (leftChain != null) {
						leftChain.renderer.material.mainTextureOffset = new Vector2 (0, currentOffsetYLeft);
				}
		currentOffsetYRight += -rightMiddle.rpm * Time.deltaTime * chainBias;
		if (rightChain != null) {
						rightChain.renderer.material.mainTextureOffset = new Vector2 (0, currentOffsetYRight);
				}

		foreach (GameObject o in rightTires) {
			o.transform.Rotate (rightMiddle.rpm * tireDispTorque * Time.deltaTime, 0, 0);
		}

		foreach (GameObject o in leftTires) {
			o.transform.Rotate (leftMiddle.rpm * tireDispTorque * Time.deltaTime, 0, 0);
		}

		backward = false;
		// Reversing means both middle wheels below -2 rpm; moveLeft and moveRight read it on the
		// next input.
		if (rightMiddle.rpm < -2.0f && leftMiddle.rpm < -2.0f) {
						backward = true;
				}
		// Constant downward push along the hull's up axis, scaled by deltaTime.
		this.rigidbody.AddForce(this.transform.up * -100.0f * Time.deltaTime);
	}

	public void fireAircraft() {
		Tanks = GameObject.FindGameObjectsWithTag ("EnemyTank");
		float airHeight = 40.0f;
		GameObject Jet1, Jet2, Jet3;
		// Enemy tanks are sorted nearest first; the nearest three, if present, each get one jet
		// with 40 damage.
		List<GameObject> temporaryTanks = new List<GameObject>(Tanks);
		temporaryTanks.Sort(delegate(GameObject p1, GameObject p2)
		                    {
			return Vector3.Distance (p1.transform.position, this.transform.position).CompareTo (
				Vector3.Distance (p2.transform.position, this.transform.position));
		});

		if (temporaryTanks.Count > 0) {
			// Spawns 100 units back along the camera's forward and 40 up; the second and third
			// jets add random offsets.
			Jet1 = Instantiate(Resources.Load ("Prefabs/Jet"),
			                   this.transform.position + CameraObject.transform.forward * -100 + 
			                   					Vector3.up * airHeight, this.transform.rotation) as GameObject;
			Jet1.GetComponent<AirStrikeJet>().targetShip = temporaryTanks[0];
			Jet1.GetComponent<AirStrikeJet>().Damage = 40.0f;
			// Parented to this tank's parent, so the jet does not move with the tank.
			Jet1.transform.parent = this.gameObject.transform.parent;
		}

		if (temporaryTanks.Count > 1) {
			Jet2 = Instantiate(Resources.Load ("Prefabs/Jet"),
			                   this.transform.position + CameraObject.transform.forward * (-100 + Random.Range(-10, -20)) + 
			                   					Vector3.up * (airHeight + Random.Range(10, 20)) + 
			                   						Vector3.right * Random.Range(10, 20), 
			                   							this.transform.rotation) as GameObject;
			Jet2.GetComponent<AirStrikeJet>().targetShip = temporaryTanks[1];
			Jet2.GetComponent<AirStrikeJet>().Damage = 40.0f;
			Jet2.transform.parent = this.gameObject.transform.parent;
		}

		if (temporaryTanks.Count > 2) {
			Jet3 = Instantiate(Resources.Load ("Prefabs/Jet"),
			                   this.transform.position + CameraObject.transform.forward * (-100 + Random.Range(-10, -20)) + 
			                   					Vector3.up * (airHeight + Random.Range(-10, -20)) + 
			                   						Vector3.right * Random.Range(-10, -20), 
			                   							this.transform.rotation) as GameObject;
			Jet3.GetComponent<AirStrikeJet>().targetShip = temporaryTanks[2];
			Jet3.GetComponent<AirStrikeJet>().Damage = 40.0f;
			Jet3.transform.parent = this.gameObject.transform.parent;
		}
	}


}
