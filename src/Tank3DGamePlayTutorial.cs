using UnityEngine;

public class Tank3DGamePlayTutorial : MonoBehaviour {
	public static bool HaltMovement, HaltRotation, HaltLeftRotation;
	// The tutorial's enemy tanks.
	public HealthController Tank1, Tank2, Tank3;
}
