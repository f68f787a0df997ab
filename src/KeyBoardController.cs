/*
 * Turns keyboard input into TankController calls each frame: Space shakes the camera and fires, A
 * and D turn the turret, arrows drive.
 */
using UnityEngine;

public class KeyBoardController : MonoBehaviour {
	public TankController Tank;

	void Update () {
		if (Input.GetKeyDown(KeyCode.Space))
		{
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().fireShakeCamera();
			Tank.fireRocket();
		}

		if (Input.GetKey(KeyCode.A))
		{
			Tank.turnTurretLeft();
		}
		
		if (Input.GetKey(KeyCode.D))
		{
			Tank.turnTurretRight();
		}

		// A release zeroes speed first; any arrow still held sets it again below in the same
		// frame.
		if (Input.GetKeyUp(KeyCode.UpArrow) ||
		    Input.GetKeyUp(KeyCode.DownArrow) ||
		    Input.GetKeyUp(KeyCode.LeftArrow) ||
		    Input.GetKeyUp(KeyCode.RightArrow)) {
						Tank.setIdle ();
				}
		
		if (Input.GetKey(KeyCode.UpArrow)){
			Tank.moveForward();
		}
		
		if (Input.GetKey(KeyCode.DownArrow)){
			Tank.moveBackward();
		}
		
		if (Input.GetKey(KeyCode.RightArrow))  {
			Tank.moveRight();
		}

		if (Input.GetKey(KeyCode.LeftArrow))  {
			Tank.moveLeft();
		}
	}
}
