// Stand-in for CN Controls' joystick, a touch device: mouse button 0 stands for the finger.
using System;
using UnityEngine;

public class CNJoystick : MonoBehaviour {
	public float radius = 100f;
	public event Action<Vector3> JoystickMovedEvent;
	public event Action FingerLiftedEvent;
	Vector3 pressedAt;

	void Update () {
		if (Input.GetMouseButtonDown(0)) pressedAt = Input.mousePosition;
		if (Input.GetMouseButton(0)) {
			Vector3 drag = new Vector3(Input.mousePosition.x - pressedAt.x, Input.mousePosition.y - pressedAt.y, 0) / radius;
			if (drag.magnitude > 1) drag = drag / drag.magnitude;
			if (JoystickMovedEvent != null) JoystickMovedEvent(drag);
		}
		if (Input.GetMouseButtonUp(0) && FingerLiftedEvent != null) FingerLiftedEvent();
	}
}
