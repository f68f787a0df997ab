/*
 * Counts joystick turret turns for a tutorial: accumulated left turning past the threshold fires
 * OnLeftDone once, after which right turning past it fires OnRightDone once.
 */
using UnityEngine;

public class Tank3DTurretRotationMonitor : MonoBehaviour {

	public static System.Action OnLeftDone, OnRightDone;
	float LearnThreshold = 20;

	float Left = 0, Right =0;

	bool IsLeftDone =false, IsRightDone = false;

	void OnEnable()
	{
		SingleJoyStickController.OnTurnTurretLeft += OnTurnTurretLeft;
		SingleJoyStickController.OnTurnTurretRight += OnTurnTurretRight;
	}
	void OnDisable()
	{
		SingleJoyStickController.OnTurnTurretLeft -= OnTurnTurretLeft;
		SingleJoyStickController.OnTurnTurretRight -= OnTurnTurretRight;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTurnTurretLeft(float angle)
	{
		if (IsLeftDone)
			return;
		Left += angle;
		// Three left events of -8 sum to -24, which is below -20 and completes the step.
		if (Left < -1 * LearnThreshold) {
			IsLeftDone = true;
			if (OnLeftDone != null)
				OnLeftDone();
			Right = 0;
		}
	}

	void OnTurnTurretRight(float angle)
	{
		// Right turning before the left step finishes is dropped.
		if (!IsLeftDone || IsRightDone)
			return;
		Right += angle;
		if (Right > LearnThreshold) {
			IsRightDone = true;
			if (OnRightDone != null)
				OnRightDone();
		}
	}
}
