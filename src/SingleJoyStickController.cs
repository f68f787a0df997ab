/*
 * Drives the tank and its turret from one on-screen joystick. OnMove stores the latest drag
 * vector, and Update consumes it and zeroes it, so a frame without a move event counts as an idle
 * stick. Vertical drag past 0.3 drives forward along the turret's heading or backward, and
 * horizontal drag changes a world yaw kept in turretY. That yaw is reapplied when the stick is
 * idle or pushed, so the turret holds its world heading while the hull turns. Tutorial flags can
 * zero parts of the drag before use.
 */
using UnityEngine;
using System;

public class SingleJoyStickController : MonoBehaviour {
	private const float touchForce = 0.1f;
	private const float touchX = 60.0f;
	private const float touchY = 50.0f;
	public CNJoystick joystick;
	public TankController Tank; 
	public GameObject TankBody;
	GameObject turret;
	/// <summary>
	/// World yaw in degrees the turret is held at; set from the turret in Start and changed only by
	/// horizontal drag.
	/// </summary>
	float turretY;
	private const float turretTorque = 15f;

	public static Action<float> OnTurnTurretLeft;
	public static Action<float> OnTurnTurretRight;
	private CameraEffects _CameraEffects;
	private void OnFingerLifted ()
	{
	}

	/// <summary>
	/// Handlers are removed again in OnDisable, so a disabled controller gets no joystick events.
	/// </summary>
	void OnEnable(){
		joystick.JoystickMovedEvent += OnMove;
		joystick.FingerLiftedEvent += OnFingerLifted;
	}

	void OnDisable(){
		joystick.JoystickMovedEvent -= OnMove;
		joystick.FingerLiftedEvent -= OnFingerLifted;
	}

	Vector3 DragVector;
	private float PreviousY;
	private float PreviousX;
	private float DirectionX;
	private float DirectionY;

	void OnMove(Vector3 dragVector) {
		DragVector = dragVector;
	}

	void Start() {
		turret = Tank.TankTurret;
		turretY = turret.transform.rotation.eulerAngles.y;
		_CameraEffects = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraEffects>();
		soundManager = FindObjectOfType<Tank3DSoundManager>();
	}

	private Tank3DSoundManager soundManager;

		float lastVal;
		void Update () {
		if (Tank3DGamePlayTutorial.HaltMovement) {
			DragVector = new Vector3(DragVector.x, 0, DragVector.z);
		}

		if (Tank3DGamePlayTutorial.HaltRotation) {
			DragVector = new Vector3(0, DragVector.y, DragVector.z);
		}

		if (Tank3DGamePlayTutorial.HaltLeftRotation && DragVector.x < 0) {
			DragVector = new Vector3(0, DragVector.y, DragVector.z);
		}

		// Stops the move sound when vertical drag equals last frame's and lies within ±0.1; an
		// untouched stick reads 0 twice in a row.
		if (lastVal == DragVector.y && lastVal < touchForce && lastVal > -touchForce) {
			soundManager.Stop (Tank3DSoundManager.Sound.TankMove);
		} else {
			soundManager.Play (Tank3DSoundManager.Sound.TankMove);
						}

		lastVal = DragVector.y;

		// Below 0.1 magnitude the stick counts as released: tracks stop and the turret snaps back
		// to turretY.
		if (DragVector.magnitude < touchForce) {
			Tank.setIdle();
			turret.transform.eulerAngles = new Vector3(TankBody.transform.rotation.eulerAngles.x,
			                                                      turretY,
			                                                      TankBody.transform.rotation.eulerAngles.z);
			// Keeps only the local yaw, so the turret sits flat on the hull.
			turret.transform.localEulerAngles = new Vector3(0, turret.transform.localRotation.eulerAngles.y, 0);
		} 
		else {
			if (DragVector.y > 0.3) {
				Tank.followTurret();
				
				turret.transform.eulerAngles = new Vector3(TankBody.transform.rotation.eulerAngles.x,
				                                                      turretY,
				                                                      TankBody.transform.rotation.eulerAngles.z);
				turret.transform.localEulerAngles = new Vector3(0, turret.transform.localRotation.eulerAngles.y, 0);
			}
			
			if (DragVector.y < -0.3) {
				Tank.moveBackward();
				turret.transform.eulerAngles = new Vector3(TankBody.transform.rotation.eulerAngles.x,
				                                                      turretY,
				                                                      TankBody.transform.rotation.eulerAngles.z);
				turret.transform.localEulerAngles = new Vector3(0, turret.transform.localRotation.eulerAngles.y, 0);
			}

			if (DragVector.x > 0) {
				// E.g. x 0.5 over a 0.02 s frame adds 0.5 × 15 × 0.02 = 0.15 degrees; the same
				// delta goes to OnTurnTurretRight listeners.
				turretY = turretY + DragVector.x * turretTorque * Time.deltaTime;
				
				if (OnTurnTurretRight != null) {
					OnTurnTurretRight.Invoke(DragVector.x * turretTorque * Time.deltaTime);
				}
				
				turret.transform.eulerAngles = new Vector3(TankBody.transform.rotation.eulerAngles.x, 
				                                                      turretY,
				                                                      TankBody.transform.rotation.eulerAngles.z);
				turret.transform.localEulerAngles = new Vector3(0, turret.transform.localRotation.eulerAngles.y, 0);
		
			}
			
			if (DragVector.x < 0) {
				turretY = turretY + DragVector.x * turretTorque * Time.deltaTime;
				
				if (OnTurnTurretLeft != null) {
					OnTurnTurretLeft.Invoke(DragVector.x * turretTorque * Time.deltaTime);
				}
				turret.transform.eulerAngles = new Vector3(TankBody.transform.rotation.eulerAngles.x, 
				                                                      turretY,
				                                                      TankBody.transform.rotation.eulerAngles.z);
				turret.transform.localEulerAngles = new Vector3(0, turret.transform.localRotation.eulerAngles.y, 0);
			}


		}

		// Cleared so the next frame only acts on a fresh OnMove event.
		DragVector = Vector3.zero;
	}
}
